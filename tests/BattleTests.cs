// The battle's own classes, played through the start program from TapToStart to the fail box.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BattleTests {
	// to battle (after the set-up a player would have reached), then TapToStart
	static Play Go(Action set = null) {
		// set runs after the boot and before BattleBtn, so the battle starts from the values it
		// writes.
		Play p = new Play();
		if(set != null) set();
		p.Run("tap LobbyManager BattleBtn", "wait 1", "tap GameManager TapToStart");
		return p;
	}

	// plays a tenth of a second at a time until c holds, at most s seconds
	static bool Until(Play p, Func<bool> c, int s = 90) {
		// The condition is tested before each step, so at most s × 10 steps of 0.1 s are played,
		// e.g. 900 for the default 90 s.
		for(int i = 0; i < s * 10 && !c(); i++) p.Run("wait 0.1");
		// Tested once more so that a condition met on the last step still counts.
		return c();
	}

	static bool On(string name) { return Game.Find(name).activeSelf; }
	static csGameManager Gm { get { return csGameManager.Inst; } }
	static csStat Knight { get { return Gm.playerSc.statSc; } }

	[Fact]
	public void WaveSpawnedAndCleared() {
		Play p = Go();
		BetterList<csEnemy> l = Gm.enemyList;
		Assert.Equal(1, csSpawnManager.Inst.wave);
		Assert.Equal(3, l.size);
		// Kept so that wave 2's monsters can be shown to be stronger than wave 1's.
		int hp = l[0].statSc.MHP;
		for(int i = 0; i < 3; i++) {
			Assert.True(l[i].gameObject.activeSelf && !l[i].isBoss);
			Assert.True(l[i].chTf.position.x > Gm.playerSc.chTf.position.x);
		}
		Assert.True(Until(p, () => csSpawnManager.Inst.wave == 2));
		string o = p.Out.ToString();
		Assert.Contains("scoreLbl: 3\n", o);	// wave 1 x id 1 a kill
		Assert.Contains("goldLbl: 30\n", o);	// 10 a monster of wave 1
		Assert.Equal(3, csData.Inst.GetInt(csWords.KILL));
		Assert.Equal(30L, csData.Inst.GetLong(csWords.GOLD));
		// Still in the first stage, whose start is saved as 0; dying at wave 31 or 50 saves 25.
		Assert.Equal(0, csData.Inst.GetInt(csWords.WAVE));
		// The same list holds the new wave, so its size stays 3.
		Assert.Equal(3, l.size);
		Assert.True(l[0].statSc.MHP > hp && l[0].statSc.CHP == l[0].statSc.MHP && !l[0].isBoss);
	}

	[Fact]
	public void HudShowsHitMissCritical() {
		Play p = Go();
		HashSet<string> seen = new HashSet<string>();
		Assert.True(Until(p, () => {
			// Labels are reused, so each active one is read at every step rather than only once.
			foreach(GameObject go in Engine.Objects.Where(o => o.name == "hud(Clone)" && o.activeSelf)) {
				UILabel l = go.GetComponent<UILabel>();
				string k = l.text == "miss" ? "miss" : l.text.StartsWith("critical ") ? "critical" : "hit";
				Assert.Equal(k == "miss" ? Color.yellow : k == "hit" ? Color.red : Color.green, l.color);
				// "critical " is 9 characters long, so Substring(9) turns "critical 12" into "12".
				if(k != "miss") Assert.True(int.Parse(l.text.Substring(k == "hit" ? 0 : 9)) >= 1);
				seen.Add(k);
			}
			return seen.Count == 3;
		}, 60));
		string o = p.Out.ToString();
		Assert.Contains("hud(Clone): miss\n", o);
		Assert.Contains("hud(Clone): critical ", o);
		Assert.Matches(@"hud\(Clone\): \d+\n", o);
		Assert.Equal(0f, csGaugeManager.Inst.skillGauge.fillAmount);	// no power equipped: no charge
		Assert.InRange(Engine.Objects.Count(g => g.name == "hud(Clone)"), 1, 6);	// labels reused
	}

	[Fact]
	public void BarrelPumpkinChestTorch() {
		Play p = Go();
		// A chest touched with no key gives a message and stays.
		string o = p.Run("click chest0");
		Assert.Contains("infoLbl: you need a key\n", o);
		Assert.True(On("chest0"));
		o = p.Run("click barrel0");
		Assert.Contains("sound: sfx8", o);
		Assert.Contains("goldLbl: 30\n", o);
		Assert.Contains("scoreLbl: 1\n", o);
		Assert.False(On("barrel0"));
		Assert.True(On("coin0(Clone)"));
		o = p.Run("click pumpkin0");
		Assert.Contains("sound: sfx8", o);
		Assert.Contains("goldLbl: 60\n", o);
		Assert.False(On("pumpkin0"));
		// a key, by chance as from a barrel
		while(Gm.keyLbl.text == "0") Gm.DropKey(Vector3.zero);
		Assert.True(On("key(Clone)"));
		int keys = int.Parse(Gm.keyLbl.text);
		// The knight must be hurt before the chest, or the potion's heal to full could not be
		// seen.
		Assert.True(Until(p, () => Knight.CHP < Knight.MHP));
		o = p.Run("click chest0");
		Assert.Contains("sound: sfx9", o);
		Assert.Equal((keys - 1).ToString(), Gm.keyLbl.text);
		Assert.False(On("chest0"));
		Assert.True(On("potion(Clone)"));
		Assert.Equal(Knight.MHP, Knight.CHP);
		Assert.Equal(1, Gm.ACC_HP);
		// a torch lit and put out; the third counts apart
		p.Run("click torch0");
		Assert.True(Game.Find("torch0").transform.Find("flame").gameObject.activeSelf);
		p.Run("click torch0", "click torch2");
		Assert.False(Game.Find("torch0").transform.Find("flame").gameObject.activeSelf);
		// torch0 was touched twice, lit and then put out; torch2 once.
		Assert.Equal(2, Gm.firstTorch);
		Assert.Equal(1, Gm.secondTorch);
	}

	[Fact]
	public void GaugeChargedFiredDrained() {
		Play p = Go(() => csData.Inst.Set(csWords.POWER0_EQUIPPED, 7));
		csGaugeManager g = csGaugeManager.Inst;
		int at = Knight.At;
		// The gauge charges first with the button hidden, and the button shows only once it is
		// full.
		Assert.True(Until(p, () => g.skillGauge.fillAmount > 0f && !g.tap.activeSelf));
		Assert.True(Until(p, () => g.tap.activeSelf));
		Assert.Equal(1f, g.skillGauge.fillAmount);
		// Hurt before firing, so the restore to full hp can be seen.
		Assert.True(Knight.CHP < Knight.MHP);
		p.Run("tap GaugeManager PowerPower", "tap GaugeManager PowerPower");	// the second is refused
		Assert.False(g.tap.activeSelf);
		Assert.True(On("aura"));
		Assert.Equal(2 * at, Knight.At);	// power 7: hp restored, attack x2
		Assert.Equal(Knight.MHP, Knight.CHP);
		Assert.True(Until(p, () => !g.IsPowerTime, 30));
		Assert.False(On("aura"));
		Assert.Equal(at, Knight.At);
	}

	[Fact]
	public void KnightDiesFailBoxWaveSaved() {
		Play p = Go(() => csData.Inst.wave = 30);	// wave 31's monsters overpower him
		p.Run("click barrel0");
		Assert.True(Until(p, () => On("failBox")));
		string o = p.Out.ToString();
		Assert.Equal(csUnit.UNITSTATE.DEATH, Gm.playerSc.uState);
		Assert.Contains("sound: bgm2", o);
		Assert.Contains("Analytics: gameOver wave=31", o);
		Assert.Equal(25, csData.Inst.GetInt(csWords.WAVE));	// the stage's start
		// The label shows thousands separators, which are removed before the score is compared.
		Assert.Equal(long.Parse(Gm.scoreSc.scoreLbl.text.Replace(",", "")), csData.Inst.GetLong(csWords.HIGHEST));
		long h = csData.Inst.GetLong(csWords.HIGHEST);
		Assert.True(h >= 31);
		// again from the stage's start, to the game's music; a lower score keeps the best
		Assert.Contains("sound: bgm0 at 1, looping", p.Run("tap GameManager RetryBtn", "wait 1", "tap GameManager TapToStart"));
		// The retry starts at the saved 25, so its first wave is 26.
		Assert.Equal(26, csSpawnManager.Inst.wave);
		Assert.True(Until(p, () => On("failBox")));
		Assert.Equal(h, csData.Inst.GetLong(csWords.HIGHEST));
		// the next launch finds the save
		Assert.Equal(25, (int)new GameObject("Data").AddComponent<csData>().wave);
	}

	[Fact]
	public void FloorLeftBehind() {
		Play p = Go();
		Assert.True(Until(p, () => !On("floor0")));
		Assert.True(Gm.playerSc.chTf.position.x > 15.36f);
		Assert.True(On("floor1"));
	}

	// the boss closes a stage; a blow too weak for the defence still hurts; dying there keeps the stage unfinished
	[Fact]
	public void BossDamageFloorStageNotCleared() {
		Play p = Go(() => csData.Inst.wave = 49);
		BetterList<csEnemy> l = Gm.enemyList;
		Assert.Equal(50, csSpawnManager.Inst.wave);
		Assert.True(l[2].isBoss && !l[0].isBoss && !l[1].isBoss);
		Assert.Equal(5 * l[0].statSc.MHP, l[2].statSc.MHP);
		// The knight's attack is below the monsters' defence, yet they are hurt: such a blow still
		// does 1.
		Assert.True(Knight.At < l[0].statSc.Df);
		Assert.True(Until(p, () => On("failBox")));
		Assert.Contains(Enumerable.Range(0, 3), i => l[i].statSc.CHP < l[i].statSc.MHP);
		Assert.Contains("hud(Clone): 1\n", p.Out.ToString());
		// Dying at the boss wave saves 25, so the stage counts as unfinished.
		Assert.Equal(25, csData.Inst.GetInt(csWords.WAVE));
	}

	// the knight's numbers in battle are those the character room shows, rings and levels applied; necklace 7 doubles the charge
	[Fact]
	public void KnightStatsAsLobbyShows() {
		Play p = new Play();
		foreach(var kv in new Dictionary<string, int> { { csWords.LEVEL_TORSO, 3 }, { csWords.LEVEL_ARM, 2 }, { csWords.LEVEL_SWORD, 4 }, { csWords.LEVEL_LEG, 5 },
				{ csWords.RING0_EQUIPPED, 4 }, { csWords.RING1_EQUIPPED, 6 }, { csWords.NECK0_EQUIPPED, 7 }, { csWords.POWER0_EQUIPPED, 1 } })
			csData.Inst.Set(kv.Key, kv.Value);
		string t = p.Run("tap LobbyManager DisplayCharaInfo", "tap LobbyManager SelectRoom");
		// Reads the number after a stat's colour tag, e.g. "atk[-] 62" gives 62.
		Func<string, int> n = k => int.Parse(Regex.Match(t, k + @"\[-\] (\d+)").Groups[1].Value);
		Assert.Equal(62, n("atk"));
		p.Run("tap LobbyManager BattleBtn", "wait 1", "tap GameManager TapToStart");
		csStat s = Knight;
		Assert.Equal(new[] { n("hp"), n("atk"), n("def"), n("lck"), n("critical rate"), n("avoid rate") },
			new[] { s.MHP, s.At, s.Df, s.Lk, (int)(s.Lk + s.Ct), (int)(s.Lk + s.Fa) });
		Assert.True(Until(p, () => csGaugeManager.Inst.skillGauge.fillAmount > 0f));
		// Compared to 4 decimals, since the fill is a float.
		Assert.Equal(0.03f, csGaugeManager.Inst.skillGauge.fillAmount, 4);
	}
}
