// The game's scenes built in code as their Unity scenes hold them: objects, components and wired fields; art is blank.
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Ties each scene name to the builder that Application.LoadLevel runs for it. The story scenes
	/// "0", "1" and "2" each get their own registration of one shared builder. "-100" builds a root
	/// icon sprite for csItemScene.Start to set.
	/// </summary>
	public static void Register() {
		Engine.RegisterScene("lobby", Lobby);
		Engine.RegisterScene("load", () => Obj("Load").AddComponent<csLoad>());
		Engine.RegisterScene("battle", Battle);
		foreach(string story in new[] { "0", "1", "2" }) Engine.RegisterScene(story, () => Obj("Story").AddComponent<csStory>());
		Engine.RegisterScene("-100", () => Obj("ItemScene").AddComponent<csItemScene>().iconSpr = Add<tk2dSprite>("icon", null));
	}

	// the objects that live through every scene, csData first
	public static void Persistent() {
		Keep(Obj("Data").AddComponent<csData>());
		Keep(Obj("GooglePlay").AddComponent<csGooglePlay>());
		Keep(Obj("License").AddComponent<csLicense>());
		Keep(Obj("GooglePlusButton").AddComponent<csGooglePlusButton>());
		// The music object is not passed to Keep, because csMusic.Awake calls DontDestroyOnLoad
		// itself. csMusic.Awake also looks up the AudioSource, which is added just before it.
		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<csMusic>().bgms = Clips("bgm", 4);
		Keep(Obj("Pay").AddComponent<csPay>());
		Keep(Obj("Analytics").AddComponent<UnityAnalyticsIntegration>());
	}

	static void Lobby() {
		// Camera.main comes from this camera; csInventory.Update turns touch positions into world
		// points through it.
		Obj("Main Camera").AddComponent<Camera>();
		Obj("Link").AddComponent<csLink>();
		// csSoundManager, csLobbyManager and csInventory share this object, so a SendMessage on
		// the lobby manager, as csInventory.Refresh sends, reaches all of them.
		GameObject go = Obj("LobbyManager");
		go.AddComponent<AudioSource>();
		go.AddComponent<csSoundManager>().clips = Clips("sfx", 14);
		csLobbyManager lm = go.AddComponent<csLobbyManager>();
		csInventory inv = go.AddComponent<csInventory>();
		lm.goldLbl = Add<UILabel>("goldLbl", null);
		lm.gemLbl = Add<UILabel>("gemLbl", null);
		lm.waveLbl = Add<UILabel>("waveLbl", null);
		lm.infoLbl = Add<UILabel>("infoLbl", null, false);
		lm.awardLbl = Add<UILabel>("awardLbl", null, false);
		// awardSpr is a child of awardLbl, so it is hidden for as long as the label is.
		lm.awardSpr = Add<UISprite>("awardSpr", lm.awardLbl.transform);
		Transform ui = Obj("UI").transform;
		Obj("QuitBox", ui, false);
		Obj("CreditBox", ui, false);
		Transform store = Obj("GemStore", ui).transform;
		// Runs once per entry of the lobby manager's payLbls. Each index gets an empty object
		// named by the number and a label pay0, pay1 and so on, both under GemStore.
		for(int i = 0; i < lm.payLbls.Length; i++) {
			Obj(i.ToString(), store);
			lm.payLbls[i] = Add<UILabel>("pay" + i, store);
		}
		lm.achieveBox = Obj("achieveBox", ui);
		lm.achieveBox.transform.localPosition = Vector3.up * 1000f;

		// Stores the box and takes its transform as parent in one step. The box starts inactive,
		// so the host skips every label under it until the box is shown.
		Transform set = (lm.settingBox = Obj("settingBox", ui, false)).transform;
		lm.sfxSpr = Add<UISprite>("sfxSpr", set);
		lm.mscSpr = Add<UISprite>("mscSpr", set);
		lm.sfxVolBarSpr = Add<UISprite>("sfxVolBarSpr", set);
		lm.mscVolBarSpr = Add<UISprite>("mscVolBarSpr", set);

		Transform chara = (lm.charaBox = Obj("charaBox", ui, false)).transform;
		lm.charaInfoLbl = Add<UILabel>("charaInfoLbl", chara);
		lm.leftLvLbl = Add<UILabel>("leftLvLbl", chara);
		lm.rightLvLbl = Add<UILabel>("rightLvLbl", chara);
		lm.leftTextLbl = Add<UILabel>("leftTextLbl", chara);
		lm.rightTextLbl = Add<UILabel>("rightTextLbl", chara);
		// The upgrade cost label belongs to csInventory, though it sits in charaBox.
		inv.costLbl = Add<UILabel>("costLbl", chara);
		lm.equipTapIconSpr = Add<tk2dSprite>("equipTapIcon", chara);
		lm.equipTapIconTf = lm.equipTapIconSpr.transform;
		lm.inventoryIconSpr = Add<tk2dSprite>("inventoryIcon", chara);
		lm.headIconSpr = Add<tk2dSprite>("headIcon", chara);
		lm.torsoIconSpr = Add<tk2dSprite>("torsoIcon", chara);
		lm.armIconSpr = Add<tk2dSprite>("armIcon", chara);
		lm.legIconSpr = Add<tk2dSprite>("legIcon", chara);
		lm.swdIconSpr = Add<tk2dSprite>("swdIcon", chara);
		lm.ring0IconSpr = Add<tk2dSprite>("ring0Icon", chara);
		lm.neck0IconSpr = Add<tk2dSprite>("neck0Icon", chara);
		lm.skl0IconSpr = Add<tk2dSprite>("skl0Icon", chara);
		lm.pwr0IconSpr = Add<tk2dSprite>("pwr0Icon", chara);
		// the paid slots, each with its locked stand-in and unlock button
		lm.sklSlot = Obj("sklSlot", chara);
		// The second skill and second power icons both sit under sklSlot, so that one object shows
		// or hides both.
		lm.skl1IconSpr = Add<tk2dSprite>("skl1Icon", lm.sklSlot.transform);
		lm.pwr1IconSpr = Add<tk2dSprite>("pwr1Icon", lm.sklSlot.transform);
		lm.nckSlot = Obj("nckSlot", chara);
		lm.neck1IconSpr = Add<tk2dSprite>("neck1Icon", lm.nckSlot.transform);
		lm.rngSlot = Obj("rngSlot", chara);
		lm.ring1IconSpr = Add<tk2dSprite>("ring1Icon", lm.rngSlot.transform);
		// Counts by fakeSlots and fills unlocks at the same index, so unlocks must be at least as
		// long.
		for(int i = 0; i < lm.fakeSlots.Length; i++) {
			lm.fakeSlots[i] = Obj("fakeSlot" + i, chara);
			lm.unlocks[i] = Obj("unlock" + i, chara);
		}
		// the inventory rows, side by side
		for(int i = 0; i < inv.rows.Length; i++) {
			// Row i sits at local x 100·i and y -300 in charaBox, so row 6 is at x 600. It starts
			// hidden, and its 80 by 80 collider leaves a 20-unit gap to the next row.
			GameObject row = Obj("row" + i, chara, false, 100f * i, -300f);
			row.AddComponent<Collider2D>().size = new Vector2(80f, 80f);
			Add<tk2dSprite>("icon", row.transform);
			Add<UILabel>("quant" + i, row.transform);
			inv.rows[i] = row.AddComponent<csItemTemplate>();
		}
	}

	static void Battle() {
		Obj("Main Camera").AddComponent<Camera>();
		GameObject go = Obj("GameManager");
		go.AddComponent<AudioSource>();
		go.AddComponent<csSoundManager>().clips = Clips("sfx", 14);
		go.AddComponent<csScoreManager>().scoreLbl = Add<UILabel>("scoreLbl", null);
		csGameManager gm = go.AddComponent<csGameManager>();
		gm.chestGold = 30;
		gm.goldLbl = Add<UILabel>("goldLbl", null);
		gm.gemLbl = Add<UILabel>("gemLbl", null);
		gm.keyLbl = Add<UILabel>("keyLbl", null);
		// The host prints labels given text here at its first check after the load, since a label
		// it has not seen counts as empty.
		gm.keyLbl.text = "0";
		gm.tapToStartLbl = Add<UILabel>("tapToStartLbl", null);
		gm.tapToStartLbl.text = "tap to start";
		gm.infoLbl = Add<UILabel>("infoLbl", null, false);
		gm.awardLbl = Add<UILabel>("awardLbl", null, false);
		gm.awardSpr = Add<UISprite>("awardSpr", gm.awardLbl.transform);
		gm.skill1Btn = Obj("skill1Btn");
		gm.rateBtn = Obj("rateBtn", null, false);
		gm.pauseBox = Obj("pauseBox", null, false);
		gm.failBox = Obj("failBox", null, false);
		Obj("gem50", gm.failBox.transform);
		Obj("Gem8", gm.failBox.transform);

		// the knight and its body parts
		GameObject player = Unit("Player", null);
		// Unit adds csStat and Animator first, because csUnit.Awake caches both with GetComponent.
		gm.playerSc = player.AddComponent<csPlayer>();
		// Head and arms hang from the torso, and the legs from Body, so moving the torso carries
		// the head and arms but not the legs.
		Transform body = Obj("Body", player.transform).transform;
		Transform torso = Add<tk2dSprite>("torso5", body).transform;
		Add<tk2dSprite>("head6", torso);
		Add<tk2dSprite>("leftArm2", torso);
		Obj("rightHand", Add<tk2dSprite>("rightArm8", torso).transform);
		Add<tk2dSprite>("leftReg3", body);
		Add<tk2dSprite>("rightReg4", body);
		Obj("aura", body, false);
		// The pet starts hidden, one unit from the knight on local x, and moves with it as its
		// child.
		GameObject pet = Obj("pet0", player.transform, false, -1f);
		Anim(pet);
		gm.pets[0] = pet.AddComponent<csPet>();

		csGaugeManager gauge = Obj("GaugeManager").AddComponent<csGaugeManager>();
		gauge.skillGauge = Add<UISprite>("skillGauge", null);
		gauge.skillGauge.fillAmount = 0f;
		gauge.pwrSpr = Add<tk2dSprite>("pwrSpr", null);
		gauge.tap = Obj("tap", null, false);

		// prefabs (hidden) for monsters, the boss and the pooled things
		csSpawnManager spawn = Obj("SpawnManager").AddComponent<csSpawnManager>();
		// There is one monster prefab, with id 1, and a boss, with id 5. csSpawnManager draws from
		// enemies at random and uses boss for the last monster of a boss wave.
		spawn.enemies = new[] { Enemy("Enemy", 1) };
		spawn.boss = Enemy("Boss", 5);
		csObjectPool pool = Obj("ObjectPool").AddComponent<csObjectPool>();
		Transform pt = pool.transform;
		// items keeps the gem at 0 and the key at 1, as GetItem expects. All prefabs are hidden
		// under ObjectPool, and csObjectPool puts each copy under the same parent.
		pool.coins = new Transform[6];
		for(int i = 0; i < pool.coins.Length; i++) pool.coins[i] = Obj("coin" + i, pt, false).transform;
		pool.items = new[] { Obj("gem", pt, false).transform, Obj("key", pt, false).transform };
		pool.soul = Obj("soul", pt, false).transform;
		pool.hud = Add<UILabel>("hud", pt, false).transform;
		// csUnit.OnHit sends SetColorCode and SetLabel to copies of this label.
		pool.hud.gameObject.AddComponent<csHUD>();
		// The potion prefab sits under ObjectPool but is handed to PotionManager, which takes
		// copies through csObjectPool.Get.
		Obj("PotionManager").AddComponent<csPotionManager>().potion = Obj("potion", pt, false).transform;

		// the road: floor tiles, barrels, chests, torches and pumpkins, each touchable
		for(int i = 0; i < 4; i++) Obj("floor" + i, null, true, 15.36f * i).AddComponent<csFloor>();
		// For each i there is a barrel at 3+12i, a chest at 6+12i, a pumpkin at 9+12i and a torch
		// at 1+12i, all at y 1. For i = 1 that gives 15, 18, 21 and 13.
		for(int i = 0; i < 3; i++) {
			Thing("barrel" + i, "Breakable", 3f + 12f * i);
			Thing("chest" + i, "Openable", 6f + 12f * i);
			Thing("pumpkin" + i, "Pumpkin", 9f + 12f * i);
			csTorch torch = Thing("torch" + i, "Torch", 12f * i + 1f).AddComponent<csTorch>();
			torch.flame = Obj("flame", torch.transform, false);
			// Only the last torch, at x 25, counts toward secondTorch; the other two count toward
			// firstTorch.
			torch.second = i == 2;
		}
	}

	/// <summary>
	/// Sets the parent before the local position, so x and y are measured from the parent. Activity
	/// is set last; an active object under an inactive parent stays hidden in the hierarchy.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true, float x = 0f, float y = 0f) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		go.SetActive(active);
		return go;
	}

	static T Add<T>(string name, Transform parent, bool active = true) where T : Component {
		return Obj(name, parent, active).AddComponent<T>();
	}

	/// <summary>
	/// DontDestroyOnLoad on a component keeps its whole object through level loads. Every object
	/// passed here is a root.
	/// </summary>
	static void Keep(Component c) { Object.DontDestroyOnLoad(c); }

	/// <summary>
	/// Names are the prefix plus the index, so n = 14 gives sfx0 to sfx13. csSoundManager.PlaySound
	/// indexes this array, so its ids run from 0 to n − 1.
	/// </summary>
	static AudioClip[] Clips(string prefix, int n) {
		AudioClip[] clips = new AudioClip[n];
		for(int i = 0; i < n; i++) clips[i] = new AudioClip { name = prefix + i };
		return clips;
	}

	static AnimationClip Clip(string name, float length, params AnimationEvent[] events) {
		return new AnimationClip { name = name, length = length, events = events };
	}

	// ATTACK with its hit and end events, RUN and DEATH
	static void Anim(GameObject go) {
		// OnHit at 0.25 s lands the blow halfway through the swing. OnEndAttackAnimation at 0.5 s
		// clears csPlayer.isAttack, so FindTarget may pick again.
		go.AddComponent<Animator>().clips = new[] {
			Clip("ATTACK", 0.5f, new AnimationEvent { time = 0.25f, functionName = "OnHit" }, new AnimationEvent { time = 0.5f, functionName = "OnEndAttackAnimation" }),
			Clip("RUN", 0.5f), Clip("DEATH", 1f)
		};
	}

	/// <summary>
	/// The caller adds the csUnit subclass after these two, and its Awake caches both.
	/// </summary>
	static GameObject Unit(string name, Transform parent, bool active = true) {
		GameObject go = Obj(name, parent, active);
		go.AddComponent<csStat>();
		Anim(go);
		return go;
	}

	static csEnemy Enemy(string name, int id) {
		// The prefab is inactive, so copies from csObjectPool are too. csUnit.OnEnable, which
		// resets CHP to MHP, runs only when csSpawnManager activates a copy after setting its
		// stats.
		GameObject go = Unit(name, null, false);
		// Turned 180 degrees about y, mirrored against the knight, which runs toward +x.
		go.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		csStat s = go.GetComponent<csStat>();
		// Reach 1 and a search every 1.5 s, in place of csStat's defaults of 1.5 and 0.5.
		s.Range = 1f;
		s.FindGap = 1.5f;
		Add<tk2dClippedSprite>("hpBar", go.transform);
		csEnemy e = go.AddComponent<csEnemy>();
		e.id = id;
		return e;
	}

	static GameObject Thing(string name, string tag, float x) {
		GameObject go = Obj(name, null, true, x, 1f);
		go.tag = tag;
		go.AddComponent<Collider2D>();
		return go;
	}
}
