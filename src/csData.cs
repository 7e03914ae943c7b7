/*
 * Holds the game's tuning values and the saved player state in one scene object that survives
 * scene loads, reached through the lazily found static Inst. Awake sets the encryption key and
 * picks the language. It then runs the first-run wipe and staged migrations, and loads gold, gems,
 * kills, wave, completions and audio settings from ObscuredPrefs. LevelCheck, WaveCheck and
 * DeathCheck compare progress against fixed thresholds, and each check grants at most one item per
 * call by saving its count. While itemEvent is set, all of these checks return early. Sprite
 * helpers derive body-part and sword sprite names from the level.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class csData : MonoBehaviour {
	//-----------상수들------------
	/// <summary> 몇 wave가 시작 될때마다 배경이 바뀔 것인가 </summary>
	const int wavePerStage = 25;

	/// <summary>
	/// lvlPerEvo0 is the sword id offset for the level 240 to 479 band in GetSwordID.
	/// </summary>
	const int lvlPerEvo0 = 10;
	const int lvlPerEvo1 = 20;
	const int lvlPerEvo2 = 30;
	const int lvlPerEvo3 = 40;
	//-----------------------
	public float adTime = 0.0f;
	public string sceneName = "";
	[HideInInspector]
	public bool itemEvent;
	[HideInInspector]
	public bool learnMagicEvent;
	[HideInInspector]
	public bool learnBerserkEvent;
	[HideInInspector]
	public bool isSFXMute;
	[HideInInspector]
	public bool isMscMute;
	[HideInInspector]
	public string itemString;
	public ObscuredInt maxLimitLevel;
	#region 능력치 
	//체력
	ObscuredInt basicHp = 150;
	//기력
	ObscuredInt basicSp = 150;
	//공격력
	ObscuredInt basicAt = 14;
	//방어력
	ObscuredInt basicDf = 6;
	//총운 
	ObscuredInt basicLk = 5;
	//몸체레벨에 따른 체력 증가량
	ObscuredInt torsoHpAmt = 61;
	//팔 레벨에 따른 공격력 증가량
	ObscuredInt armAtAmt = 5;
	//다리 레벨에 따른 방어력 증가량
	ObscuredInt legDfAmt = 3; 
	//무기 레벨에 따른 공격력 증가량
	ObscuredInt swdAtAmt = 6;
	#endregion

	#region 아이템 '''''''''''''''''''''''''''''''''''

	/// <summary>
	/// Item counts per kind; GetNumberOfItem returns them by lobby state, and both slots of a kind
	/// share one count.
	/// </summary>
	ObscuredInt numOfRing = 7;
	ObscuredInt numOfNeck = 7;
	ObscuredInt numOfMagic = 6;
	ObscuredInt numOfPower = 7;

	ObscuredInt pet0Pwr = 30;
	ObscuredInt pet1Pwr = 35;
	ObscuredInt pet2Pwr = 37;
	//Magic1
	ObscuredInt skl1PwrAmt = 15;
	//Magic2
	ObscuredInt skl2PwrAmt = 30;
	//Magic5
	ObscuredInt skl5PwrAmt = 20;
	//Power3
	ObscuredInt skl3PwrAmt = 1;
	//Power4
	ObscuredInt skl4PwrAmt = 2;
	//Power6
	ObscuredInt skl6PwrAmt = 1;
	//'''''''''''''''''''''''''''''''''''''''''''''''''
	ObscuredFloat pet0Chance = 0.05f;
	ObscuredFloat pet1Chance = 0.07f;
	ObscuredFloat pet2Chance = 0.1f;
	
	//몬스터가 드랍할 확률
	float chanceTokey = 0.17f;
	//몬스터가 드랍할 확률
	float chanceToHp = 0.25f;
	//몬스터가 드랍할 확률
	float chanceToBox = 0.75f;
	#endregion

	#region 외부데이터 
	
	/// <summary>
	/// These are the in-memory copies loaded in Awake; kill is also incremented directly by each
	/// enemy death.
	/// </summary>
	[HideInInspector]
	public ObscuredInt gem; 
	[HideInInspector]
	public ObscuredInt wave;
	[HideInInspector]
	public ObscuredLong gold;
	[HideInInspector]
	public int kill;
	[HideInInspector]
	public int completeTimes;
	[HideInInspector]
	public int bosskill;
	#endregion

	#region 멤버변수 
	/// <summary>
	/// Backing values for MscVol and SfxVol; Awake fills them straight from storage, bypassing the
	/// clamping setters.
	/// </summary>
	float mscVol;
	float sfxVol;
	#endregion

	#region 프로퍼티 
	
	public int WavePerStage {
		get {return wavePerStage;}
	}

	public int BasicHP {
		get{ return basicHp;}
	}
	
	public int BasicSp {
		get{ return basicSp;}
	}
	
	public int BasicAt {
		get{ return basicAt;}
	}
	
	public int BasicDf {
		get{ return basicDf;}
	}
	
	public int BasicLk {
		get{ return basicLk;}
	}
	
	public int TorsoHpAmt {
		get{ return torsoHpAmt;}
	}
	
	public int ArmAtAmt {
		get{ return armAtAmt;}
	}
	
	public int LegDfAmt {
		get{ return legDfAmt;}
	}
	
	public int SwdAtAmt {
		get{ return swdAtAmt;}
	}
	
	public int Pet0Pwr {
		get{ return pet0Pwr;}
	}
	
	public int Pet1Pwr {
		
		get{ return pet1Pwr;}
	}
	
	public int Pet2Pwr {
		get{ return pet2Pwr;}
	}
	
	public int NumOfMagic {
		get{ return numOfMagic;}
	}
	
	public float Pet0Chance {
		get{ return pet0Chance;}
	}
	
	public float Pet1Chance {
		get{ return pet1Chance;}
	}
	
	public float Pet2Chance {
		get{ return pet2Chance;}
	}
	
	public float ChanceTokey {
		get{ return chanceTokey;}
	}
	
	public float ChanceToHp {
		get{ return chanceToHp;}
	}
	
	public float ChanceToBox {
		get{ return chanceToBox;}
	}
	
	static csData inst;
	
	/// <summary>
	/// Searches for the instance on first access and caches it; while no active csData is found it
	/// returns null and searches again on the next access.
	/// </summary>
	public static csData Inst {
		get {
			if(inst == null) {
				inst = FindObjectOfType<csData>();
			}
			return inst;
		}
	}

	public float MscVol {
		get { return mscVol; }
		// Clamps to the 0 to 1 range before saving, so 1.3 is stored as 1.0 and -0.2 as 0.0; every
		// assignment writes to ObscuredPrefs immediately.
		set {
			mscVol = value;
			if(mscVol <= 0.0f) {
				mscVol = 0.0f;
			} else if(mscVol >= 1.0f) {
				mscVol = 1.0f;
			}
			Set(csWords.MUSIC_VOL, mscVol);
		}
	}

	public float SfxVol {
		get { return sfxVol; }
		// Same clamp and immediate save as MscVol, under the SFX_VOL key.
		set {
			sfxVol = value;
			if(sfxVol <= 0.0f) {
				sfxVol = 0.0f;
			} else if(sfxVol >= 1.0f) {
				sfxVol = 1.0f;
			}
			Set(csWords.SFX_VOL, sfxVol);
		}
	}
	#endregion
	
	//-------------------------------------기본 유니티 함수----------------------------------------
	void Awake() {
		// Keeps this object across scene loads so Inst and the loaded state persist.
		DontDestroyOnLoad(gameObject);
		// Must run before any Get or Set below, because stored values are encrypted and decrypted
		// with this key, which is derived from the device identifier.
		ObscuredPrefs.SetNewCryptoKey(SystemInfo.deviceUniqueIdentifier);
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            Linguist.Inst.SetLanguage(LanguageUID.KOREAN);
        }
        else
        {
            Linguist.Inst.SetLanguage(LanguageUID.ENGLISH);
        }

		// When the TUTORIAL flag is absent or false, every stored value is wiped before the flag
		// is set, so such a launch starts from empty storage.
		if(!GetBool("TUTORIAL")) {
			ObscuredPrefs.DeleteAll();
			Set("TUTORIAL", true);
		}

		// Staged migrations: these are separate ifs, not else-if, so each one bumps the stage and
		// lets the next run in the same Awake. A fresh install at stage 0 runs Default1, Default2
		// and Default3 in order, while stage 2 runs only Default3.
		if(GetInt("INITIALIZE") == 0) {
			Set("INITIALIZE", 1);
			Default1();
		}
		if(GetInt("INITIALIZE") == 1) {
			Set("INITIALIZE", 2);
			Default2();
		}
		if(GetInt("INITIALIZE") == 2) {
			Set("INITIALIZE", 3);
			Default3();
		}

		// Loaded after the migrations, so gold is read through GetLong after Default2 has
		// rewritten it as a long.
		gold = GetLong(csWords.GOLD);
		

		gem = GetInt(csWords.GEM);

		kill = GetInt(csWords.KILL);

		wave = GetInt(csWords.WAVE);

		completeTimes = GetInt(csWords.COMPLETE);

		isSFXMute = GetBool(csWords.SFX);
		sfxVol = GetFloat(csWords.SFX_VOL);

		isMscMute = GetBool(csWords.MUSIC);
		mscVol = GetFloat(csWords.MUSIC_VOL);
	}

	/// <summary>
	/// Audio volumes start at full on a new install.
	/// </summary>
	void Default1() {
		Set(csWords.MUSIC_VOL, 1.0f);
		Set(csWords.SFX_VOL, 1.0f);
	}

	void Default2() {
		// Reads gold through the int getter and writes it back through the long overload, because
		// the local is declared long; later loads use GetLong.
		long gold = GetInt(csWords.GOLD);
		Set(csWords.GOLD, gold);
	}

	void Default3() {
		// Same int-to-long rewrite as Default2, applied to the HIGHEST value.
		long highest = GetInt(csWords.HIGHEST);
		Set(csWords.HIGHEST, highest);
	}

	void Start() {
	}
	

	
	//-------------------------------------------------------------------------------------
	
	//-------------------------------캐릭 능력치처리 및 아이템 관련---------------------------
	/// <summary>
	/// 현재 상태에 가장 맞는 아이템이 보유수량을 반환
	/// </summary>
	public int GetNumberOfItem() {
		// Both slots of a kind map to one count, e.g. NECK0 and NECK1 both return numOfNeck; any
		// other lobby state returns 0.
		switch(csLobbyManager.Inst.istate) {
		case csLobbyManager.ITEM_STATE.NECK0:
			return numOfNeck;
		case csLobbyManager.ITEM_STATE.RING0:
			return numOfRing;
			
		case csLobbyManager.ITEM_STATE.NECK1:
			return numOfNeck;
		case csLobbyManager.ITEM_STATE.RING1:
			return numOfRing;
		
		case csLobbyManager.ITEM_STATE.MAGIC0:
			return numOfMagic;
		case csLobbyManager.ITEM_STATE.MAGIC1:
			return numOfMagic;
			
		case csLobbyManager.ITEM_STATE.POWER0:
			return numOfPower;
		case csLobbyManager.ITEM_STATE.POWER1:
			return numOfPower;
		default:
			return 0;
		}
	}

	/// <summary>
	/// 기력위력 상승 스킬들의 위력을 반환
	/// </summary>
	public int GetMagicPower(int id)  {
		// Ids 1, 2 and 5 return the Magic amounts and 3, 4 and 6 the Power amounts, matching the
		// field comments; any other id returns 0.
		switch(id) {
		case 1:
			return skl1PwrAmt;
		case 2:
			return skl2PwrAmt;
		case 3:
			return skl3PwrAmt;
		case 4:
			return skl4PwrAmt;
		case 5:
			return skl5PwrAmt;
		case 6:
			return skl6PwrAmt;
		default:
			return 0;
		}
	}

	//----------'승급을 체크하고 보상을 이벤트'
	public void LevelCheck(int lvl) {
		// Magic is checked before power, and both return early while itemEvent is set. Each can
		// grant one item, so a single call can show two messages.
		MagicCheck(lvl);
		BerserkerCheck(lvl);
	}

	//파워아이템 승급 각종 조건체크
	void BerserkerCheck(int lvl) {
		//아이템 수신 이벤트 진행될 때를 위해서(아이템 강조표시), 이벤트가 진행되는 중에는 표면이 바뀌지 않도록 세이브를 안함
		if(Inst.itemEvent == true) {
			return;
		}
		//장착되지 않았을 때(이벤트가 발생했는데 만약 한레벨에서 두 아이템이 발생하고 건너뛰지 않아서 한 아이템이 장착되면 남은 하나는 return되기 때문에 Quant가 up되지 않음)
		int acce0 = GetInt(csWords.POWER0_EQUIPPED);
		int acce1 = GetInt(csWords.POWER1_EQUIPPED);

		//레벨체크
		if(lvl >= 1100) {
			if((acce1 != 6 && acce0 != 6) && GetInt(csWords.POWER_QUANT + 6) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER6");
				// Power and magic grants show the info message and play sound 3 right away instead
				// of setting itemEvent, so they do not block later checks.
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.POWER_QUANT + 6, 1);
			}
		} else if(lvl >= 850) {
			if((acce1 != 5 && acce0 != 5) && GetInt(csWords.POWER_QUANT + 5) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER5");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.POWER_QUANT + 5, 1);
			}
		} else if(lvl >= 600) {
			if((acce1 != 4 && acce0 != 4) && GetInt(csWords.POWER_QUANT + 4) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER4");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.POWER_QUANT + 4, 1);
			}
		} else if(lvl >= 300) {
			if((acce1 != 3 && acce0 != 3) && GetInt(csWords.POWER_QUANT + 3) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER3");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.POWER_QUANT + 3, 1);
			}
		} else if(lvl >= 150) {
			if((acce1 != 2 && acce0 != 2) && GetInt(csWords.POWER_QUANT + 2) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER2");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.POWER_QUANT + 2, 1);
			}
		} else if(lvl >= 2 && (acce1 != 1 && acce0 != 1) && GetInt(csWords.POWER_QUANT + 1) == 0) {
			csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_POWER1");
			csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
			csLobbyManager.Inst.PlaySound(3);
			Set(csWords.POWER_QUANT + 1, 1);
		}
	}

	//마법아이템 승급 각종 조건체크
	void MagicCheck(int lvl) {
		//아이템 수신 이벤트 진행될 때를 위해서(아이템 강조표시), 이벤트가 진행되는 중에는 표면이 바뀌지 않도록 세이브를 안함
		if(Inst.itemEvent == true) {
			return;
		}
		//장착되지 않았을 때(이벤트가 발생했는데 만약 한레벨에서 두 아이템이 발생하고 건너뛰지 않아서 한 아이템이 장착되면 남은 하나는 return되기 때문에 Quant가 up되지 않음)
		int acce0 = GetInt(csWords.MAGIC0_EQUIPPED);
		int acce1 = GetInt(csWords.MAGIC1_EQUIPPED);
		
		//레벨체크
		if(lvl >= 1200) {
			if((acce1 != 5 && acce0 != 5) && GetInt(csWords.MAGIC_QUANT + 5) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC5");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.MAGIC_QUANT + 5, 1);
			}
		} else if(lvl >= 800) {
			if((acce1 != 4 && acce0 != 4) && GetInt(csWords.MAGIC_QUANT + 4) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC4");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.MAGIC_QUANT + 4, 1);
			}
		} else if(lvl >= 400) {
			if((acce1 != 3 && acce0 != 3) && GetInt(csWords.MAGIC_QUANT + 3) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC3");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.MAGIC_QUANT + 3, 1);
			}
		} else if(lvl >= 200) {
			if((acce1 != 2 && acce0 != 2) && GetInt(csWords.MAGIC_QUANT + 2) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC2");
				csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
				csLobbyManager.Inst.PlaySound(3);
				Set(csWords.MAGIC_QUANT + 2, 1);
			}
		} else if(lvl >= 1 && (acce1 != 1 && acce0 != 1) && GetInt(csWords.MAGIC_QUANT + 1) == 0) {
			csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_MAGIC1");
			csLobbyManager.Inst.ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
			csLobbyManager.Inst.PlaySound(3);
			Set(csWords.MAGIC_QUANT + 1, 1);
		}
	}
	
	/// <summary>
	/// Wave-based neck rewards. A grant sets itemEvent and stores the item name in itemString
	/// instead of showing a message, which makes all four checks return early until itemEvent is
	/// cleared.
	/// </summary>
	public void WaveCheck(int wv) {
		//아이템 수신 이벤트 진행될 때를 위해서(아이템 강조표시), 이벤트가 진행되는 중에는 표면이 바뀌지 않도록 세이브를 안함
		if(Inst.itemEvent == true) {
			return;
		}
		//장착되지 않았을 때(이벤트가 발생했는데 만약 한레벨에서 두 아이템이 발생하고 건너뛰지 않아서 한 아이템이 장착되면 남은 하나는 return되기 때문에 Quant가 up되지 않음)
		int acce0 = GetInt(csWords.NECK0_EQUIPPED);
		int acce1 = GetInt(csWords.NECK1_EQUIPPED);
		
		//레벨체크
		if(wv >= 800) {
			if((acce1 != 5 && acce0 != 5) && GetInt(csWords.NECK_QUANT + 5) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK5");
				itemEvent = true;
				itemString = "neck5";
				Set(csWords.NECK_QUANT + 5, 1);
			}
		} else if(wv >= 600) {
			if((acce1 != 4 && acce0 != 4) && GetInt(csWords.NECK_QUANT + 4) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK4");
				itemEvent = true;
				itemString = "neck4";
				Set(csWords.NECK_QUANT + 4, 1);
			}
		} else if(wv >= 400) {
			if((acce1 != 3 && acce0 != 3) && GetInt(csWords.NECK_QUANT + 3) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK3");
				itemEvent = true;
				itemString = "neck3";
				Set(csWords.NECK_QUANT + 3, 1);
			}
		} else if(wv >= 150) {
			if((acce1 != 2 && acce0 != 2) && GetInt(csWords.NECK_QUANT + 2) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK2");
				itemEvent = true;
				itemString = "neck2";
				Set(csWords.NECK_QUANT + 2, 1);
			}
		} else if(wv >= wavePerStage && (acce1 != 1 && acce0 != 1) && GetInt(csWords.NECK_QUANT + 1) == 0) {
			csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_NECK1");
			itemEvent = true;
			itemString = "neck1";
			Set(csWords.NECK_QUANT + 1, 1);
		}
	}
	
	/// <summary>
	/// Kill-based ring rewards, using the same itemEvent and itemString handoff as WaveCheck.
	/// </summary>
	public void DeathCheck() {
		//아이템 수신 이벤트 진행될 때를 위해서(아이템 강조표시), 이벤트가 진행되는 중에는 표면이 바뀌지 않도록 세이브를 안함
		if(Inst.itemEvent == true) {
			return;
		}
		//장착되지 않았을 때(이벤트가 발생했는데 만약 한레벨에서 두 아이템이 발생하고 건너뛰지 않아서 한 아이템이 장착되면 남은 하나는 return되기 때문에 Quant가 up되지 않음)
		int acce0 = GetInt(csWords.RING0_EQUIPPED);
		int acce1 = GetInt(csWords.RING1_EQUIPPED);
		// Uses the in-memory counter that csEnemy.Death increments rather than reading storage.
		int kills = kill;
		
		//레벨체크
		if(kills >= 10000) {
			if((acce1 != 4 && acce0 != 4) && GetInt(csWords.RING_QUANT + 4) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING4");
				itemEvent = true;
				itemString = "ring4";
				Set(csWords.RING_QUANT + 4, 1);
			}
		} else if(kills >= 5000) {
			if((acce1 != 3 && acce0 != 3) && GetInt(csWords.RING_QUANT + 3) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING3");
				itemEvent = true;
				itemString = "ring3";
				Set(csWords.RING_QUANT + 3, 1);
			}
		} else if(kills >= 2000) {
			if((acce1 != 2 && acce0 != 2) && GetInt(csWords.RING_QUANT + 2) == 0) {
				csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING2");
				itemEvent = true;
				itemString = "ring2";
				Set(csWords.RING_QUANT + 2, 1);
			}
		} else if(kills >= 500 && (acce1 != 1 && acce0 != 1) && GetInt(csWords.RING_QUANT + 1) == 0) {
			csGooglePlay.Inst.UnlockAcheive("YOUR_ACHIEVEMENT_ID_RING1");
			itemEvent = true;
			itemString = "ring1";
			Set(csWords.RING_QUANT + 1, 1);
		}
	}
	//-------------------------------------------------------------------------------------
	

	//--------------------------characSprite---------------------------------------
	int GetSpriteID(int lvl) {
		// Each sword stage owns four consecutive sprite ids for head, torso, arm and leg, so stage
		// 12 uses 48 to 51.
		int id = GetSwordID(lvl);
		id *= 4;
		return id;
	}
	public string GetHeadSprite(int lvl) {
		return GetSpriteID(lvl).ToString();
	}
	public string GetTorsoSprite(int lvl) {
		int id = GetSpriteID(lvl);
		return (id + 1).ToString();
	}
	public string GetArmSprite(int lvl) {
		int id = GetSpriteID(lvl);
		return (id + 2).ToString();
	}
	public string GetLegSprite(int lvl) {
		int id = GetSpriteID(lvl);
		return (id + 3).ToString();
	}
	public string GetSwordSprite(int lvl) {
		int id = GetSwordID(lvl);
		// The sword name uses the stage id directly, e.g. level 125 gives stage 12 and swd12.
		return "swd" + id.ToString();
	}
	/// <summary>
	/// Maps a level to an appearance stage, with wider level bands at higher levels. The offsets
	/// keep the stage rising by one at each band edge: 119 gives 11, 120 gives 120/20 + 6 = 12, 239
	/// gives 17, 240 gives 240/30 + 10 = 18, 479 gives 25, and 480 gives 480/40 + 14 = 26.
	/// </summary>
	int GetSwordID(int lvl) {
		int id = 0;
		
		if(lvl < 120) {
			id = Mathf.FloorToInt(lvl / 10.0f);
		} else if(lvl < 240) {
			id = Mathf.FloorToInt(lvl / 20.0f);
			id += 6;
		} else if(lvl < 480) {
			id = Mathf.FloorToInt(lvl / 30.0f);
			id += lvlPerEvo0; //10
		} else {
			id = Mathf.FloorToInt(lvl / 40.0f);
			id += 14;
		}
		return id;
	}
	//-----------------------------------------------------------------------
	
	#region 오본&PlayerPref추가함수 
	public void Set(string key, long value) {
		ObscuredPrefs.SetLong(key, value);
	}

	public void Set(string key, int value) {
		ObscuredPrefs.SetInt(key, value);
	}
	
	public void Set(string key, string value) {
		ObscuredPrefs.SetString(key, value);
	}
	
	public void Set(string key, float value) {
		ObscuredPrefs.SetFloat(key, value);
	}
	
	public void Set(string key, bool b) {
		ObscuredPrefs.SetBool(key, b);
	}
	
	public int GetInt(string key) {
		return ObscuredPrefs.GetInt(key);
	}

	public long GetLong(string key) {
		return ObscuredPrefs.GetLong(key);
	}
	
	public float GetFloat(string key) {
		return ObscuredPrefs.GetFloat(key);
	}
	
	public string GetString(string key) {
		return ObscuredPrefs.GetString(key);
	}
	
	public bool GetBool(string key) {
		return ObscuredPrefs.GetBool(key);
	}
	
	public void Delete(string key) {
		ObscuredPrefs.DeleteKey(key);
	}
	#endregion
}
