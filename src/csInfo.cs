// The letters the game shows, in English or Korean after Linguist.Inst.currentLanguage.
public class csInfo {
	/// <summary>
	/// Made on first read of Inst and kept from then on; nothing here clears it.
	/// </summary>
	static csInfo inst;
	public static csInfo Inst {
		get {
			if(inst == null) {
				inst = new csInfo();
			}
			return inst;
		}
	}

	/// <summary>
	/// Only ENGLISH picks the first text; any other language, KOREAN included, gets the second.
	/// </summary>
	string L(string en, string ko) {
		return (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? en : ko;
	}

	// labels put before a number
	public string GetLevelLetter() { return L("lv ", "레벨 "); }
	/// <summary>
	/// Each bracketed hex code opens a coloured span that [-] closes, as UILabel markup reads it;
	/// the trailing space keeps the appended number apart.
	/// </summary>
	public string GetHpLetter() { return L("[58FA58]hp[-] ", "[58FA58]체력[-] "); }
	public string GetAtkLetter() { return L("[FE2E2E]atk[-] ", "[FE2E2E]공격력[-] "); }
	public string GetDefLetter() { return L("[5882FA]def[-] ", "[5882FA]방어력[-] "); }
	/// <summary>
	/// Private: only ring 3 and berserker powers 3 and 6 use it.
	/// </summary>
	string GetLckLetter() { return L("[FE2E9A]lck[-] ", "[FE2E9A]행운[-] "); }
	public string GetPowerLetter() { return L("[ffff00]power[-] ", "[ffff00]위력[-] "); }
	public string GetDurationLetter() { return L("[ffff00]duration[-] ", "[ffff00]지속 시간[-] "); }
	public string GetChanceLetter() { return L("[ffff00]chance[-] ", "[ffff00]확률[-] "); }
	public string GetFactorLetter() { return L("[ffff00]factor[-] ", "[ffff00]배율[-] "); }

	public string GetHeadLevelLetter() { return L("[CC2EFA]the other parts can't pass the head's level[-]", "[CC2EFA]다른 부위는 머리 레벨을 넘을 수 없음[-]"); }
	public string GetMaxHeadLevelLetter() { return L("[CC2EFA]max level: the head's level[-]", "[CC2EFA]최대 레벨: 머리 레벨[-]"); }
	public string GetLearnMagicLetter() { return L("you learned a new magic!", "새로운 마법을 배웠습니다!"); }
	public string GetLearnPowerLetter() { return L("you learned a new berserker power!", "새로운 버서커 능력을 배웠습니다!"); }
	public string GetWarnKeyLetter() { return L("you need a key", "열쇠가 필요합니다"); }
	public string GetNotEnoughGoldLetter() { return L("not enough gold", "골드가 부족합니다"); }

	// as csLobbyManager.DisplayCharaInfo applies them
	public string GetRingExplication(int id) {
		// Ids 1 to 6 have their own text; any other id, 0 or 7 included, gets the default line.
		switch(id) {
		case 1: return L("[ffff00]critical rate[-] +20%", "[ffff00]치명타율[-] +20%");
		case 2: return L("[CC2EFA]critical damage[-] +50%", "[CC2EFA]치명타 피해[-] +50%");
		case 3: return GetLckLetter() + "+5";
		case 4: return GetAtkLetter() + "+30%";
		case 5: return GetDefLetter() + "+30%";
		case 6: return L("[ffff00]avoid rate[-] +20%", "[ffff00]회피율[-] +20%");
		default: return L("[CC2EFA]randomly cast a magic when cast the magic[-]", "[CC2EFA]마법 사용시 알려진 마법을 확률적으로 시전[-]");
		}
	}

	public string GetNeckExplication(int id) {
		switch(id) {
		case 1: return L("[ffff00]knock-back power[-] +1", "[ffff00]넉백 파워[-] +1");
		case 2: return L("[CC2EFA]magic power[-] +30%", "[CC2EFA]마법 공격력[-] +30%");
		case 3: return L("[58FA58]mp[-] +50", "[58FA58]마력[-] +50");
		case 4: return L("[ffff00]knock-back resistance[-] +4", "[ffff00]넉백 저항[-] +4");
		case 5: return L("[CC2EFA]damage reduced by[-] 10%", "[CC2EFA]피해 감소[-] 10%");
		case 6: return L("[CC2EFA]duration of berserker[-] x2", "[CC2EFA]버서커 지속 시간[-] 두배");
		default: return L("[CC2EFA]berserker charging rate[-] x2", "[CC2EFA]버서커 충전율[-] 두배");
		}
	}

	// what csStat.SetPower(id) does while the berserker power lasts
	public string GetBerserkerExplication(int id) {
		switch(id) {
		case 1: return GetAtkLetter() + "x2";
		case 2: return GetDefLetter() + "x2";
		// The factor is 1 + GetMagicPower(id), the same m csStat.SetPower multiplies by; a power
		// of 2 reads "x3".
		case 3: return GetLckLetter() + "x" + (1 + csData.Inst.GetMagicPower(3));
		case 4: return GetAtkLetter() + "x" + (1 + csData.Inst.GetMagicPower(4));
		// Each stat gets its own line, split by \r\n.
		case 5: return GetAtkLetter() + "x2\r\n" + GetDefLetter() + "x2";
		case 6: int x = 1 + csData.Inst.GetMagicPower(6);
			return GetAtkLetter() + "x" + x + "\r\n" + GetDefLetter() + "x" + x + "\r\n" + GetLckLetter() + "x" + x;
		// Id 7 matches SetPower's case 7, which sets CHP to MHP and doubles At; other unknown ids
		// also land here.
		default: return L("[58FA58]hp[-] fully restored\r\n", "[58FA58]체력[-] 완전 회복\r\n") + GetAtkLetter() + "x2";
		}
	}

	// one line naming each magic; the caller appends a label and a number
	public string GetMagicExplication(int id) {
		// Both arrays are indexed with id - 1, so only ids 1 to 6 work; 0 or 7 throws
		// IndexOutOfRangeException.
		string[] en = { "fireball", "thunder", "shield", "freeze", "meteor", "orb" };
		string[] ko = { "화염구", "번개", "보호막", "빙결", "메테오", "오브" };
		// The closing line break puts the caller's label and number on the next line.
		return "[CC2EFA]" + L(en[id - 1], ko[id - 1]) + "[-]\r\n";
	}
}
