// The scenes through the start program, as a player plays them: lobby, load, battle, story, item scene, boxes, ads, links.
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays each scene through Play's commands as a player would. Level is
/// Application.loadedLevelName, compared with names such as "load", "battle", and the numeric names
/// "0" for the story and "-100" for the item scene.
/// </summary>
public class SceneTests {
	static GameObject G(string n) { return Game.Find(n); }
	static bool On(string n) { return G(n).activeSelf; }
	static string Level { get { return Application.loadedLevelName; } }

	[Fact]
	public void LobbyAtStartKeepsPaidSlotsLocked() {
		Play p = new Play();
		string o = p.Out.ToString();
		Assert.Contains("goldLbl: 0", o);
		Assert.Contains("gemLbl: 0", o);
		Assert.Contains("waveLbl: 1 wave", o);
		// The opening stats are expected in this order with \r\n line ends: hp 150, mp 150, atk
		// 14, def 6.
		Assert.StartsWith("[58FA58]hp[-] 150\r\n[58FA58]mp[-] 150\r\n[FE2E2E]atk[-] 14\r\n[5882FA]def[-] 6\r\n", Play.Get<UILabel>("charaInfoLbl").text);
		// a save that says the slots were bought: the licence check refuses and takes them back
		foreach(string k in new[] { csWords.SKILL_SLOT_ADD, csWords.NECK_SLOT_ADD, csWords.RING_SLOT_ADD }) csData.Inst.Set(k, true);
		AN_LicenseManager.Instance.StartLicenseRequest("");
		// "show charaBox" prints the box's children one per line; Assert.Contains on the split
		// array needs a line exactly equal to each name.
		string[] shown = p.Run("tap LobbyManager Unlock", "tap LobbyManager SelectRoom", "show charaBox").Split('\n');
		for(int i = 0; i < 3; i++) { Assert.Contains("fakeSlot" + i, shown); Assert.Contains("unlock" + i, shown); }
		foreach(string n in new[] { "sklSlot", "nckSlot", "rngSlot" }) Assert.Contains(n + " (hidden)", shown);
	}

	[Fact]
	public void BattleThroughLoad() {
		Play p = new Play();
		// Battle goes through the load scene first and removes the banner on the way.
		Assert.Contains("Ad: banner removed", p.Run("tap LobbyManager BattleBtn"));
		Assert.Equal("load", Level);
		// One second in load is enough to reach the battle scene.
		string o = p.Run("wait 1");
		Assert.Equal("battle", Level);
		Assert.Contains("tapToStartLbl: tap to start", o);
		Assert.Contains("battle", o);	// the scene loaded is printed
		p.Run("tap GameManager TapToStart", "wait 3");
		Assert.False(On("tapToStartLbl"));
		// After three seconds of play the player has moved right of x = 0.
		Assert.True(G("Player").transform.position.x > 0f);
	}

	[Fact]
	public void KoreanBattleThroughStory() {
		Play p = new Play("ko_KR.UTF-8");
		Assert.Contains("waveLbl: 1 웨이브", p.Out.ToString());
		p.Run("tap LobbyManager BattleBtn");
		// In Korean the first battle opens the story scene "0" instead of load.
		Assert.Equal("0", Level);
		p.Run("tap Story Tap", "wait 1");
		// The tap saves STORY as 1 before the battle scene loads.
		Assert.Equal(1, csData.Inst.GetInt(csWords.STORY));
		Assert.Equal("battle", Level);
		// story 1 waits for wave 200: straight to the battle
		p.Run("tap GameManager MainBtn", "wait 1", "tap LobbyManager BattleBtn");
		Assert.Equal("load", Level);
	}

	[Fact]
	public void ItemSceneAfterDeathBackToLobby() {
		Play p = new Play();
		// Past kills are seeded, and the loop plays one second at a time for at most 300 seconds
		// until the fail box shows.
		csData.Inst.kill = 500;	// kills of past runs
		p.Run("tap LobbyManager BattleBtn", "wait 1", "tap GameManager TapToStart");
		for(int i = 0; i < 300 && !On("failBox"); i++) p.Run("wait 1");
		Assert.True(csData.Inst.itemEvent);
		p.Run("tap GameManager MainBtn", "wait 1");
		// With itemEvent set, Main goes to the item scene instead of the lobby; its tap adds one
		// ring 1 and clears the flag.
		Assert.Equal("-100", Level);
		Assert.Equal("ring1", Play.Get<tk2dSprite>("icon").spriteName);
		p.Run("tap ItemScene Tap", "wait 1");
		Assert.Equal("lobby", Level);
		Assert.False(csData.Inst.itemEvent);
		Assert.Equal(1, csData.Inst.GetInt(csWords.RING_QUANT + 1));
	}

	[Fact]
	public void PauseResumeRetryMain() {
		Play p = new Play();
		// Two seconds of play move the player before the pause, so the positions compared below
		// differ.
		p.Run("tap LobbyManager BattleBtn", "wait 1", "tap GameManager TapToStart", "wait 2", "tap GameManager PauseBtn");
		Transform pl = G("Player").transform;
		float x = pl.position.x;
		Assert.True(On("pauseBox"));
		// While paused, five seconds pass with nothing printed and the player does not move.
		Assert.Equal("", p.Run("wait 5"));	// nothing moves, sounds or changes
		Assert.Equal(x, pl.position.x);
		Assert.NotEqual("", p.Run("tap GameManager ResumeBtn", "wait 5"));
		Assert.False(On("pauseBox"));
		Assert.NotEqual(x, pl.position.x);
		// retry from the pause box: the new battle runs
		p.Run("tap GameManager PauseBtn", "tap GameManager RetryBtn", "wait 0.1");
		// Retry from the pause box resets the player to x = 0, waiting for TapToStart again.
		Assert.True(On("tapToStartLbl"));
		Assert.Equal(0f, G("Player").transform.position.x);
		p.Run("tap GameManager TapToStart", "wait 1");
		Assert.True(G("Player").transform.position.x > 0f);
		// main from the pause box: time runs again, the lobby through load
		p.Run("tap GameManager PauseBtn", "tap GameManager MainBtn", "wait 1");
		Assert.Equal("lobby", Level);
		// Time.timeScale must be 1 again after leaving the battle from the pause box.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ExitWithInterstitial() {
		Play p = new Play();
		// QuitYes before the box is open does not quit. The stub closes the interstitial at once
		// because the player wants to exit.
		string o = p.Run("tap LobbyManager QuitYes", "tap LobbyManager ExitGame QuitBox");
		Assert.DoesNotContain("quits", o);
		Assert.Contains("Ad: interstitial shown and closed", o);
		// After 0.2 seconds the quit box is on.
		p.Run("wait 0.2");
		Assert.True(On("QuitBox"));
		// QuitNo closes the box, and QuitYes with the box closed does not quit.
		o = p.Run("tap LobbyManager QuitNo QuitBox", "tap LobbyManager QuitYes");
		Assert.False(On("QuitBox"));
		Assert.DoesNotContain("quits", o);
		// quitting ends the start program: the command after it is not read
		string f = Path.GetTempFileName();
		File.WriteAllLines(f, new[] { "tap LobbyManager ExitGame QuitBox", "wait 0.2", "tap LobbyManager QuitYes", "tap LobbyManager AddGold 5" });
		int from = p.Out.GetStringBuilder().Length;
		// Main boots again from the file, and its output is read from p.Out, the writer this Play
		// put in Engine.Out. Quitting still returns 0.
		Assert.Equal(0, Game.Main(new[] { f }));
		File.Delete(f);
		o = p.Out.ToString().Substring(from);
		Assert.EndsWith("the game quits\n", o);
	}

	[Fact]
	public void LinkAndRateButton() {
		Play p = new Play();
		Assert.Contains("open URL: https://twitter.com/samplestudio", p.Run("tap Link TwitterBtn"));
		p.Run("tap LobbyManager BattleBtn", "wait 1");
		// The rate button shows on some retries only, so the loop retries up to 20 times until it
		// appears.
		for(int i = 0; i < 20 && !On("rateBtn"); i++) p.Run("tap GameManager RetryBtn", "wait 0.1");
		Assert.True(On("rateBtn"));
		// Following the rate button saves RATE and hides the button.
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.bririfen.nnmfghtr3", p.Run("tap GameManager PlayStore"));
		Assert.True(csData.Inst.GetBool(csWords.RATE));
		Assert.False(On("rateBtn"));
		// rated: not offered again
		for(int i = 0; i < 10; i++) {
			p.Run("tap GameManager RetryBtn", "wait 0.1");
			Assert.False(On("rateBtn"));
		}
		p.Run("tap GameManager MainBtn", "wait 1");
		// The lobby's store link leads to a different store page from the rate button's.
		Assert.Contains("open URL: https://play.google.com/store/apps/details?id=com.example.samplegame", p.Run("tap Link PlayStore"));
	}

	[Fact]
	public void AchievementsAndLeaderboard() {
		Play p = new Play();
		csData.Inst.Set(csWords.HIGHEST, 1234L);	// best of past runs
		// not signed in yet: a tap signs in, which sends the best score
		string o = p.Run("tap LobbyManager Achievement");
		Assert.Contains("Google Play Games: signed in", o);
		Assert.DoesNotContain("achievements", o);
		// A head at level 2 is expected to unlock a magic and a power once the character info is
		// shown.
		csData.Inst.Set(csWords.LEVEL_HEAD, 2);
		p.Run("tap LobbyManager DisplayCharaInfo");	// levels reached unlock a magic and a power
		Assert.Contains("achievements: unlocked YOUR_ACHIEVEMENT_ID_MAGIC1, YOUR_ACHIEVEMENT_ID_POWER1", p.Run("tap LobbyManager Achievement"));
		// The leaderboard shows the seeded best of 1234.
		Assert.Contains("leaderboard CgkIg-iiqMEZEAIQGw: best 1234", p.Run("tap LobbyManager Leaderboard"));
	}

	[Fact]
	public void RewardVideo() {
		// The stub reports a reward video as always ready, so one tap shows it.
		Assert.Contains("Ad: reward video shown", new Play().Run("tap LobbyManager WatchVideoAD"));
	}

	[Fact]
	public void CreditBoxClosesOnClick() {
		Play p = new Play();
		// The wait of one second comes before the box is checked; a click on the box then closes
		// it.
		p.Run("tap LobbyManager CreditBtn CreditBox", "wait 1");
		Assert.True(On("CreditBox"));
		p.Run("click CreditBox");
		Assert.False(On("CreditBox"));
	}

	[Fact]
	public void AddGoldAndGemsWithAward() {
		Play p = new Play();
		// The gold label uses a thousands separator, but the award label shows the plain number.
		string o = p.Run("tap LobbyManager AddGold 5000");
		Assert.Contains("goldLbl: 5,000", o);
		Assert.Contains("awardLbl: 5000", o);
		Assert.Equal("gold", Play.Get<UISprite>("awardSpr").spriteName);
		Assert.Equal(5000L, csData.Inst.GetLong(csWords.GOLD));
		p.Run("wait 0.6");
		Assert.Equal(0f, G("awardLbl").transform.localPosition.y);
		// a second award while the first goes away: shown a full second again
		o = p.Run("wait 0.6", "tap LobbyManager AddGems 30", "wait 0.8");
		Assert.Contains("gemLbl: 30", o);
		Assert.True(On("awardLbl"));
		Assert.Equal("redgem", Play.Get<UISprite>("awardSpr").spriteName);
		Assert.Equal(30, csData.Inst.GetInt(csWords.GEM));
		p.Run("wait 1.5");
		Assert.False(On("awardLbl"));
	}

	[Fact]
	public void MainReadsCommandFile() {
		Play p = new Play();
		// This gold belongs to the earlier boot; Main starts afresh, so its first gold label reads
		// 0.
		p.Run("tap LobbyManager AddGold 5");	// gone at the next boot: it starts afresh
		string f = Path.GetTempFileName();
		// The comment line and the blank line are skipped, AddGold 7 runs, and "jump" is not a
		// known command.
		File.WriteAllLines(f, new[] { "# a comment", "tap LobbyManager AddGold 7", "", "jump LobbyManager" });
		int from = p.Out.ToString().Length;
		Assert.Equal(0, Game.Main(new[] { f }));
		File.Delete(f);
		string o = p.Out.ToString().Substring(from);
		Assert.Contains("goldLbl: 0", o);
		Assert.Contains("goldLbl: 7", o);
		// An unknown command is printed, and Main still returns 0.
		Assert.Contains("unknown command: jump LobbyManager", o);
	}
}
