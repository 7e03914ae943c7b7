using UnityEngine;

// a unit's numbers; the knight's come from the save, a monster's from csSpawnManager
public class csStat : MonoBehaviour {
	public int MHP, CHP, At, Df, Lk, Gold;
	public float Range = 1.5f;	// reach of a blow
	public float FindGap = 0.5f;	// seconds between target searches
	public float Ct, Fa;	// critical / avoid rate added to luck (%)
	public float CtDmg = 1.5f;	// critical damage factor
	public float DmgRate = 1f;	// damage taken factor

	int at0, df0, lk0;

	// knight: levels, rings and necklaces as csLobbyManager.DisplayCharaInfo
	public void SetStat() {
		csData d = csData.Inst;
		MHP = d.BasicHP + d.GetInt(csWords.LEVEL_TORSO) * d.TorsoHpAmt;
		At = d.BasicAt + d.GetInt(csWords.LEVEL_ARM) * d.ArmAtAmt + d.GetInt(csWords.LEVEL_SWORD) * d.SwdAtAmt;
		Df = d.BasicDf + d.GetInt(csWords.LEVEL_LEG) * d.LegDfAmt;
		Lk = d.BasicLk;
		foreach(string k in new string[] { csWords.RING0_EQUIPPED, csWords.RING1_EQUIPPED }) {
			switch(d.GetInt(k)) {
			case 1: Ct += 20; break;
			case 2: CtDmg += 0.5f; break;
			case 3: Lk += 5; break;
			case 4: At = Mathf.RoundToInt(At * 1.3f); break;
			case 5: Df = Mathf.RoundToInt(Df * 1.3f); break;
			case 6: Fa += 20; break;
			}
		}
		foreach(string k in new string[] { csWords.NECK0_EQUIPPED, csWords.NECK1_EQUIPPED }) {
			switch(d.GetInt(k)) {
			case 5: DmgRate *= 0.9f; break;
			case 6: csGaugeManager.Inst.SetDoubleSkillReducingRate(); break;
			case 7: csGaugeManager.Inst.SetDoubleSkillChargingRate(); break;
			}
		}
		CHP = MHP;
	}

	// berserker power id, as csInfo.GetBerserkerExplication says
	public void SetPower(int id) {
		at0 = At; df0 = Df; lk0 = Lk;
		int a = 1, f = 1, l = 1, m = 1 + csData.Inst.GetMagicPower(id);
		switch(id) {
		case 1: case 7: a = 2; break;
		case 2: f = 2; break;
		case 3: l = m; break;
		case 4: a = m; break;
		case 5: a = f = 2; break;
		case 6: a = f = l = m; break;
		}
		if(id == 7) { CHP = MHP; }
		At *= a; Df *= f; Lk *= l;
	}

	public void InitPower(int id) {
		At = at0; Df = df0; Lk = lk0;
	}
}
