// The lobby: settings, gem store, Korean letters; the character room's inventory and upgrades.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test boots its own Play, in English unless a locale is passed, and drives the lobby by
/// commands. It seeds a save or checks what an action stored by reading and writing csData.Inst
/// directly.
/// </summary>
public class LobbyTests {
	/// <summary>
	/// Fetched on each use rather than kept in a field, so it is whatever csData.Inst is after the
	/// current boot.
	/// </summary>
	static csData D { get { return csData.Inst; } }
	/// <summary>
	/// Both helpers read what a named object shows right now, its label text or its sprite name,
	/// rather than what was printed earlier.
	/// </summary>
	static string Lbl(string name) { return Play.Get<UILabel>(name).text; }
	static string Spr(string name) { return Play.Get<UISprite>(name).spriteName; }

	[Fact]
	public void SoundAndMusicTurnOffAndOn() {
		var p = new Play();
		Assert.Contains("sound: bgm0 at 1, looping", p.Out.ToString());
		// With sound effects off, the button click that follows must print no sound line at all.
		string o = p.Run("tap LobbyManager SettingBtn", "tap LobbyManager SFXSpeaker", "tap LobbyManager ButtonClick");
		Assert.DoesNotContain("sound:", o);
		Assert.Equal("audioOff", Spr("sfxSpr"));
		// The saved flag reads true while effects are off, so true in the save means muted; music
		// keeps the same sense below.
		Assert.True(D.GetBool(csWords.SFX));
		Assert.Contains("sound: sfx1 at 1", p.Run("tap LobbyManager SFXSpeaker", "tap LobbyManager ButtonClick"));
		Assert.Equal("audioOn", Spr("sfxSpr"));
		// Turning music off stops the lobby's bgm0, and turning it on again restarts it looping at
		// volume 1.
		Assert.Contains("sound stops: bgm0", p.Run("tap LobbyManager MusicSpeaker"));
		Assert.Equal("musicOff", Spr("mscSpr"));
		Assert.True(D.GetBool(csWords.MUSIC));
		Assert.Contains("sound: bgm0 at 1, looping", p.Run("tap LobbyManager MusicSpeaker"));
		Assert.Equal("musicOn", Spr("mscSpr"));
		Assert.False(D.GetBool(csWords.MUSIC));
	}

	// the volume stays within 0..1, is saved and plays the sounds
	[Fact]
	public void SfxVolumeUpAndDownWithinBounds() {
		var p = new Play();
		p.Run("tap LobbyManager SettingBtn", "tap LobbyManager SfxVolumeUp");
		// The volume starts at full, so a step up is held at 1.
		Assert.Equal(1f, D.SfxVol);
		Assert.Contains("sound: sfx1 at 0.8", p.Run("tap LobbyManager SfxVolumeDown", "tap LobbyManager ButtonClick"));
		// The bar's fill follows the volume; it is compared to three decimals because 1 - 0.2 in
		// float need not be exactly 0.8.
		Assert.Equal(0.8f, Play.Get<UISprite>("sfxVolBarSpr").fillAmount, 3);
		// Steps of 0.2 from 0.8 give 0.6, 0.4, 0.2, 0, and then 0 again, so the fifth step is held
		// at the lower bound; one step up then gives 0.2.
		for(int i = 0; i < 5; i++) p.Run("tap LobbyManager SfxVolumeDown");
		Assert.Equal(0f, D.SfxVol);
		Assert.Equal(0f, D.GetFloat(csWords.SFX_VOL));
		p.Run("tap LobbyManager SfxVolumeUp");
		Assert.Equal(0.2f, Play.Get<UISprite>("sfxVolBarSpr").fillAmount, 3);
	}

	// unpaid: no gems; paid: the pack's gems, consumed so it can be bought again
	[Fact]
	public void GemPurchaseUnpaidThenPaid() {
		var p = new Play();
		Assert.Contains("pay2: $9.99", p.Run("tap LobbyManager PayInfo"));
		// Pack 2 is the 10,000-gem one. Unpaid, it is reported as not paid, and the two-second
		// wait comes before the gem count is read.
		Assert.Contains("gem10000 for $9.99: not paid", p.Run("tap LobbyManager BuyGem 2", "wait 2"));
		Assert.Equal(0, (int)D.gem);
		AndroidInAppPurchaseManager.paid = true;
		// Gems add up pack by pack: 10,000 from pack 2, then 5,000 from pack 1 makes 15,000, then
		// pack 2 again makes 25,000, which shows the pack was consumed and could be bought a
		// second time.
		Assert.Contains("gemLbl: 10,000", p.Run("tap LobbyManager BuyGem 2"));
		Assert.Contains("gemLbl: 15,000", p.Run("tap LobbyManager BuyGem 1"));
		Assert.Contains("gemLbl: 25,000", p.Run("tap LobbyManager BuyGem 2"));
		Assert.Equal(25000, D.GetInt(csWords.GEM));
	}

	[Fact]
	public void KoreanLetters() {
		// The locale comes from LANG, which Play sets before booting, so labels are expected in
		// Korean from the start.
		var p = new Play("ko_KR.UTF-8");
		Assert.Contains("waveLbl: 1 웨이브", p.Out.ToString());
		string o = p.Run("tap LobbyManager SelectRoom", "tap LobbyManager SelectHead");
		// A head at level 0 shows hp 150, the same number the English lobby shows at start.
		Assert.Contains("[58FA58]체력[-] 150", o);
		Assert.Equal("레벨 0", Lbl("leftLvLbl"));
		Assert.Contains("머리 레벨", Lbl("leftTextLbl"));
		Assert.Contains("골드가 부족합니다", p.Run("tap LobbyManager UpgradeBtn"));
	}

	// a ring slot lists rings 1..7 with what is owned; rings have no upgrade
	[Fact]
	public void RingSlotList() {
		var p = new Play();
		// RING_QUANT + n holds how many of ring n are owned; row i shows ring i + 1, so ring 4 is
		// expected in row 3.
		D.Set(csWords.RING_QUANT + 4, 1);
		// Gold is added first so that a refused upgrade cannot be put down to lack of gold.
		p.Run("tap LobbyManager AddGold 5000", "tap LobbyManager SelectRoom", "tap LobbyManager SelectRing");
		for(int i = 0; i < 7; i++) {
			csItemTemplate r = Play.Get<csItemTemplate>("row" + i);
			Assert.True(r.gameObject.activeInHierarchy);
			Assert.Equal(i + 1, r.essentialID);
			Assert.Equal("ring" + (i + 1), r.iconSpr.spriteName);
			Assert.Equal(i == 3 ? "1" : "0", Lbl("quant" + i));
		}
		Assert.Equal("", Lbl("costLbl"));
		// The upgrade button on a ring only plays sfx2, and the 5,000 gold stays untouched.
		Assert.Contains("sound: sfx2", p.Run("tap LobbyManager UpgradeBtn"));
		Assert.Equal(5000L, (long)D.gold);
		p.Run("tap LobbyManager SelectHead");
		Assert.False(Play.Get<csItemTemplate>("row0").gameObject.activeInHierarchy);
	}

	// touching an owned ring equips it; the one it replaces comes back; an unowned one does nothing
	[Fact]
	public void EquipRing() {
		var p = new Play();
		D.Set(csWords.RING_QUANT + 4, 1);
		D.Set(csWords.RING_QUANT + 1, 1);
		// Ring 1 is owned, but row1 is ring 2, which is not owned, so the click leaves the slot at
		// 0.
		p.Run("tap LobbyManager SelectRoom", "tap LobbyManager SelectRing", "click row1");
		Assert.Equal(0, D.GetInt(csWords.RING0_EQUIPPED));
		string o = p.Run("click row3");
		Assert.Equal(4, D.GetInt(csWords.RING0_EQUIPPED));
		Assert.Equal(0, D.GetInt(csWords.RING_QUANT + 4));
		// Ring 4 says +30%: the base atk of 14 plus 30% is 18.2, shown as 18.
		Assert.Contains("[FE2E2E]atk[-] 18\r\n", Lbl("charaInfoLbl"));
		Assert.Equal("ring4", Play.Get<tk2dSprite>("ring0Icon").spriteName);
		Assert.Contains("quant3: 0", o);
		Assert.Contains("+30%", Lbl("leftTextLbl"));
		// Equipping ring 1 over ring 4 returns ring 4 to stock, with its count and row label back
		// to 1, and atk falls back to 14.
		p.Run("click row0");
		Assert.Equal(1, D.GetInt(csWords.RING0_EQUIPPED));
		Assert.Equal(1, D.GetInt(csWords.RING_QUANT + 4));
		Assert.Equal("1", Lbl("quant3"));
		Assert.Contains("[FE2E2E]atk[-] 14\r\n", Lbl("charaInfoLbl"));
		Assert.Contains("critical rate[-] 25%", Lbl("charaInfoLbl"));
	}

	[Fact]
	public void UpgradePaid() {
		var p = new Play();
		p.Run("tap LobbyManager AddGold 5000", "tap LobbyManager SelectRoom", "tap LobbyManager SelectHead");
		Assert.Equal("100", Lbl("costLbl"));
		// The wait lets the upgrade finish before gold and level are read: 5,000 - 100 leaves
		// 4,900.
		string o = p.Run("tap LobbyManager UpgradeBtn", "wait 3");
		Assert.Contains("goldLbl: 4,900", o);
		Assert.Equal(4900L, D.GetLong(csWords.GOLD));
		Assert.Equal(1, D.GetInt(csWords.LEVEL_HEAD));
		Assert.Equal("lv 1", Lbl("leftLvLbl"));
		// The cost doubles from 100 at level 0 to 200 at level 1.
		Assert.Equal("200", Lbl("costLbl"));
	}

	[Fact]
	public void UpgradeRefusedForWantOfGold() {
		var p = new Play();
		// 99 gold is one short of the 100 the head costs at level 0, so level and gold stay as
		// they were.
		p.Run("tap LobbyManager AddGold 99", "tap LobbyManager SelectRoom", "tap LobbyManager SelectHead");
		string o = p.Run("tap LobbyManager UpgradeBtn");
		Assert.Contains("infoLbl: not enough gold", o);
		Assert.Contains("sound: sfx2", o);
		Assert.Equal(0, D.GetInt(csWords.LEVEL_HEAD));
		Assert.Equal(99L, D.GetLong(csWords.GOLD));
	}

	// torso, arm and leg stop at the head's level
	[Fact]
	public void UpgradeStoppedAtHeadLevel() {
		var p = new Play();
		// The leg and the head are both at level 0, so the leg is refused even with gold to spare.
		p.Run("tap LobbyManager AddGold 5000", "tap LobbyManager SelectRoom", "tap LobbyManager SelectLeg");
		Assert.Contains("infoLbl: [CC2EFA]max level: the head's level[-]", p.Run("tap LobbyManager UpgradeBtn"));
		Assert.Equal(0, D.GetInt(csWords.LEVEL_LEG));
		Assert.Equal(5000L, (long)D.gold);
		// Raising the head to 1 first lets the leg reach 1, which takes def from 6 to 9; the next
		// leg upgrade meets the cap again.
		p.Run("tap LobbyManager SelectHead", "tap LobbyManager UpgradeBtn", "wait 2", "tap LobbyManager SelectLeg", "tap LobbyManager UpgradeBtn", "wait 2");
		Assert.Equal(1, D.GetInt(csWords.LEVEL_LEG));
		Assert.Contains("[5882FA]def[-] 9\r\n", Lbl("charaInfoLbl"));
		Assert.Contains("max level", p.Run("tap LobbyManager UpgradeBtn"));
		Assert.Equal(1, D.GetInt(csWords.LEVEL_LEG));
	}

	// magic 2 comes at level 200 (parts' levels summed), then it is equipped and upgraded on its own level
	[Fact]
	public void MagicLearnedAtItsLevel() {
		var p = new Play();
		D.Set(csWords.MAGIC_QUANT + 1, 1);
		D.Set(csWords.LEVEL_HEAD, 101);
		D.Set(csWords.LEVEL_SWORD, 97);
		// Head 101 plus sword 97 makes 198. One sword step gives 199, with no magic yet, and the
		// second gives 200. If sword costs follow the head's 100 × (level + 1), the steps cost
		// 9,800 and 9,900 and the magic step 100, so gold ends at exactly 0.
		p.Run("tap LobbyManager AddGold 19800", "tap LobbyManager SelectRoom", "tap LobbyManager SelectSword", "tap LobbyManager UpgradeBtn", "wait 2");
		Assert.Equal(0, D.GetInt(csWords.MAGIC_QUANT + 2));
		string o = p.Run("tap LobbyManager UpgradeBtn");
		Assert.Equal(1, D.GetInt(csWords.MAGIC_QUANT + 2));
		Assert.Contains("infoLbl: you learned a new magic!", o);
		Assert.Contains("sound: sfx3", o);
		// Row1 in the magic list is magic 2, in the same row-to-item order as the rings.
		p.Run("wait 2", "tap LobbyManager SelectSkill0", "click row1");
		Assert.Equal(2, D.GetInt(csWords.MAGIC0_EQUIPPED));
		Assert.Equal("100", Lbl("costLbl"));
		p.Run("tap LobbyManager UpgradeBtn");
		// LEVEL_SKILL + 2 holds the level of magic 2, kept apart from the parts' levels.
		Assert.Equal(1, D.GetInt(csWords.LEVEL_SKILL + 2));
		Assert.Equal(0L, (long)D.gold);
	}
}
