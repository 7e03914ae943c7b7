/*
 * Lists the items of the selected ring, neck, magic or power slot as rows, equips a touched row
 * and buys level upgrades with gold. Which slot or part is meant always comes from
 * csLobbyManager.istate: Slot is its distance from RING0, and Slot / 2 names the kind. Counts,
 * equipped ids, levels and gold are read from csData and written back to it. After each change,
 * Refresh has the lobby manager redraw stats and the selected slot.
 */
using UnityEngine;

// the character room's item rows, equipping and upgrading (on the lobby's manager object)
public class csInventory : MonoBehaviour {
	/// <summary>
	/// Row i holds item id i + 1, so row 0 is item 1.
	/// </summary>
	public csItemTemplate[] rows = new csItemTemplate[7];
	public UILabel costLbl;

	/// <summary>
	/// icons and quants are indexed by Slot / 2 and eqs by Slot, so all three must follow
	/// ITEM_STATE from RING0, two slots per kind.
	/// </summary>
	static readonly string[] icons = { "ring", "neck", "skl", "pwr" };
	static readonly string[] quants = { csWords.RING_QUANT, csWords.NECK_QUANT, csWords.MAGIC_QUANT, csWords.POWER_QUANT };
	// order of ITEM_STATE
	static readonly string[] lvls = { csWords.LEVEL_HEAD, csWords.LEVEL_TORSO, csWords.LEVEL_ARM, csWords.LEVEL_LEG, csWords.LEVEL_SWORD };
	static readonly string[] eqs = { csWords.RING0_EQUIPPED, csWords.RING1_EQUIPPED, csWords.NECK0_EQUIPPED, csWords.NECK1_EQUIPPED,
		csWords.MAGIC0_EQUIPPED, csWords.MAGIC1_EQUIPPED, csWords.POWER0_EQUIPPED, csWords.POWER1_EQUIPPED };
	/// <summary>
	/// Indexed from ITEM_STATE.HEAD, with one name per state from the head to the second power.
	/// </summary>
	static readonly string[] selects = { "SelectHead", "SelectTorso", "SelectArm", "SelectLeg", "SelectSword", "SelectRing", "SelectRing1",
		"SelectNeck", "SelectNeck1", "SelectSkill0", "SelectSkill1", "SelectPower0", "SelectPower1" };

	static csInventory inst;
	public static csInventory Inst {
		get {
			if(inst == null) { inst = FindObjectOfType<csInventory>(); }
			return inst;
		}
	}

	// index in eqs of the selected ring/neck/magic/power slot
	int Slot { get { return csLobbyManager.Inst.istate - csLobbyManager.ITEM_STATE.RING0; } }

	public void InitInventory() {
		foreach(csItemTemplate r in rows) { r.gameObject.SetActive(false); }
	}

	public void ShowItemInTheInventory() {
		// Slot / 2 folds both slots of a kind together: Slot 3 (the second neck) gives 1, the neck
		// icons and counts.
		int s = Slot / 2;
		// Only turns rows on and never hides any; hiding every row is InitInventory's job.
		for(int i = 1; i <= csData.Inst.GetNumberOfItem(); i++) {
			csItemTemplate r = rows[i - 1];
			r.gameObject.SetActive(true);
			r.essentialID = i;
			r.iconSpr.SetSprite(icons[s] + i);
			r.quantLbl.text = csData.Inst.GetInt(quants[s] + i).ToString();
		}
	}

	// level key of the selected part; null: nothing to upgrade
	string LvlKey() {
		csLobbyManager.ITEM_STATE s = csLobbyManager.Inst.istate;
		if(s >= csLobbyManager.ITEM_STATE.HEAD && s <= csLobbyManager.ITEM_STATE.SWORD) { return lvls[s - csLobbyManager.ITEM_STATE.HEAD]; }
		// eqs[Slot] is read only for the two magic states. Rings, necks, powers and an empty magic
		// slot give null.
		int id = (s == csLobbyManager.ITEM_STATE.MAGIC0 || s == csLobbyManager.ITEM_STATE.MAGIC1) ? csData.Inst.GetInt(eqs[Slot]) : 0;
		return id > 0 ? csWords.LEVEL_SKILL + id : null;
	}

	/// <summary>
	/// Level 0 costs 100 and level 4 costs 500.
	/// </summary>
	static int Cost(int lvl) { return (lvl + 1) * 100; }

	public void UpgradeCostUpdate(int lvl) {
		costLbl.text = LvlKey() == null ? string.Empty : Cost(lvl).ToString("n0");
	}

	// touching an owned row equips it
	void Update() {
		// Acts only on the frame the left button goes down. The hit collider is compared with each
		// row's, and hidden rows are skipped.
		if(!Input.GetMouseButtonDown(0)) { return; }
		Collider2D col = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		if(!col) { return; }
		foreach(csItemTemplate r in rows) {
			if(r.col == col && r.gameObject.activeInHierarchy) { Equip(r.essentialID); return; }
		}
	}

	void Equip(int id) {
		string q = quants[Slot / 2], eq = eqs[Slot];
		if(csData.Inst.GetInt(q + id) < 1) { return; }
		int old = csData.Inst.GetInt(eq);
		// Ring 2 is worn and ring 4 is touched with count 1: ring 2's count becomes 1, ring 4's
		// becomes 0, and the slot records 4.
		if(old > 0) { csData.Inst.Set(q + old, 1); }
		csData.Inst.Set(q + id, 0);
		csData.Inst.Set(eq, id);
		Refresh();
	}

	// the character box's upgrade button
	public void UpgradeBtn() {
		csLobbyManager lm = csLobbyManager.Inst;
		string key = LvlKey();
		if(key == null) { lm.ButtonNot(); return; }
		int lvl = csData.Inst.GetInt(key);
		// Torso, arm and leg can't pass the head's level: with head 3 and torso 3 the upgrade is
		// refused. The head and sword have no such cap.
		if(lm.istate >= csLobbyManager.ITEM_STATE.TORSO && lm.istate <= csLobbyManager.ITEM_STATE.LEG && lvl >= csData.Inst.GetInt(csWords.LEVEL_HEAD)) {
			No(csInfo.Inst.GetMaxHeadLevelLetter()); return;
		}
		int cost = Cost(lvl);
		if(csData.Inst.gold < cost) { No(csInfo.Inst.GetNotEnoughGoldLetter()); return; }
		// Torso level 2 with 500 gold: pays 300, 200 is left, and the torso reaches 3.
		csData.Inst.gold -= cost;
		csData.Inst.Set(csWords.GOLD, (long)csData.Inst.gold);
		csData.Inst.Set(key, lvl + 1);
		lm.GoldUpdate();
		Refresh();
	}

	void No(string str) {
		csLobbyManager.Inst.ShowInfoMessege(str);
		csLobbyManager.Inst.ButtonNot();
	}

	// stats (and LevelCheck), then the selected slot's icons, texts, rows and cost
	void Refresh() {
		csLobbyManager lm = csLobbyManager.Inst;
		lm.DisplayCharaInfo();
		// SendMessage on the lobby manager reaches every component on its object, so csInventory
		// gets it as well.
		lm.SendMessage(selects[lm.istate - csLobbyManager.ITEM_STATE.HEAD]);
		lm.ButtonClick();
	}
}
