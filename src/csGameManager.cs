using UnityEngine;
using System.Collections;

public class csGameManager : MonoBehaviour {

	/// <summary>
	/// Tags and the method name are matched exactly in Update; a collider with any other tag is
	/// ignored.
	/// </summary>
	private const string torchMethod = "Torch"; // when torchMethod is defined, the torch lights up
	private const string breakTag = "Breakable"; // when breakTag is defined, barrel breaks
	private const string openTag = "Openable"; // when openTag is defined, chest is opened
	private const string pumpkinTag = "Pumpkin"; // when pumpkinTag is defined, pumpkin is destroyed
	
	public int ACC_GEM = 0; // accumulated total gem
	public int ACC_HP = 0;	// accumulated hp potion
	public int ACC_SP = 0;	// accumulated sp potion
	public int ACC_MG = 0;	// accumulated magic points
	
	// Should not be confused with acquiredGold or acquiredGem! //
	public long ACC_GOLD = 0; // total # of gold aquired during gameplay but not saved yet
	
	public int START_WAVE;	// wave when starting
	public int PROGRESS_WAVE;	// wave reached in the game
	
	public int acquiredGem;	// gems picked up in this run, not saved yet
	public int chestGold;	// gold dropped by a barrel or pumpkin
	public int firstTorch;
	public int secondTorch;
	public int barrelBreak;
	public int chestBreak;
	public int pumpkinBreak;
	public int firstSkill;
	public int secondSkill;
	public long acquiredGold;	// gold picked up in this run, not saved yet
	
	/// <summary>
	/// Kept in order of insertion; this class never reads or writes it.
	/// </summary>
	public BetterList<csEnemy> enemyList = new BetterList<csEnemy>(); // list of enemies 
	
	public GameObject pauseBox; // Pause Box
	public GameObject failBox; // Fail Box
	
	public UISprite awardSpr;
	public UILabel goldLbl;
	public UILabel gemLbl;
	public UILabel tapToStartLbl;
	public UILabel keyLbl;
	public UILabel awardLbl;
	
	public csPlayer playerSc;
	public csScoreManager scoreSc;
	
	public GameObject skill1Btn; // visible only if SKILL_SLOT_ADD is true
	public GameObject rateBtn;
	public UILabel infoLbl;
	
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool isGold30; // if true -> 30% more gold
	CodeStage.AntiCheat.ObscuredTypes.ObscuredInt numOfKey;
	
	public static csGameManager Inst
	{
		get
		{
			return inst;
		}
	}
	
	public float gameSpeed = 1.0f; // changes game speed for fun effects
	
	private csSoundManager sfxSc;
	private static csGameManager inst;
	
	
	// instantiate singleton, save component for sound manager, score manager
	// set condition for button appearance
	void Awake()
	{
		// Inst stays null until this Awake runs, so other scripts must not use it from their own
		// Awake.
		inst = this;
		sfxSc = GetComponent<csSoundManager>();
		scoreSc = GetComponent<csScoreManager>();
		
		// if Skill system is not added to the game yet
		skill1Btn.SetActive(csData.Inst.GetBool(csWords.SKILL_SLOT_ADD));
		
		// In shared mode the failBox child "gem50" is hidden; FindChild throws if that child is
		// missing.
		if( csData.Inst.GetBool(csWords.SHARED) ) { //Hide redbull gem
			GameObject redbullGemBox = failBox.transform.FindChild("gem50").gameObject;
			redbullGemBox.SetActive(false);
		}
	}
	
	// load current save status and setup the game
	void Start()
	{
		SetStat(); SetHead(); 
		SetTorso(); SetArm(); SetLeg();
		SetWeapon();
		GoldUpdate(); GemUpdate();
		SetPet();
		ShowExtraBtn();
		csGooglePlusButton.Inst.HideBtn();
		// Setup runs first so the collect and unload also free whatever the equipment loading left
		// unused.
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	
	void ShowExtraBtn()
	{
		// Once RATE is set the rate button is never offered again; otherwise there is a 40% chance
		// per scene.
		if(csData.Inst.GetBool(csWords.RATE)) { return; }
		
		float random = Random.Range(0f, 1f);
		if(random < 0.4f) {
			rateBtn.SetActive(true);
		}
	}
	public void PlayStore()
	{
		// Setting RATE here is what stops ShowExtraBtn from showing the button in later scenes.
		if(! csData.Inst.GetBool(csWords.RATE)) {
			csData.Inst.Set(csWords.RATE, true);
		}
	
		string marketHttpAddress = "https://play.google.com/store/apps/details?id=com.bririfen.nnmfghtr3";
        Application.OpenURL(marketHttpAddress);
		rateBtn.SetActive(false);
	}
	
	// pet availability
	void SetPet()
	{
		// Pet i is shown only when the key PET+i is true; pets left inactive are still called by
		// TapToStart and MakePetDie.
		for(int i=0; i<pets.Length; i++) {
			bool equipped = csData.Inst.GetBool(csWords.PET+i);
			if(equipped) {
				pets[i].gameObject.SetActive(true);
			}
		}
	}
	
	public csPet[] pets = new csPet[1];
	
	
	// player dies = no more click
	// (torch, chest, barrel etc)
	// so when player clicks mouse, different methods are called depending on tag
	void Update()
	{
		// After death, taps on level objects are ignored.
		if(playerSc.uState == csUnit.UNITSTATE.DEATH) { return; }
	
		if(Input.GetMouseButtonDown(0)){
			// ScreenToWorldPoint returns a Vector3 and the assignment keeps x and y; OverlapPoint
			// takes the topmost 2D collider at that spot.
			Vector2 clickPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint(clickPos);
			if(col) {
				if(col.tag.Equals(breakTag)) {
					PlaySound(8, 1f);
					barrelBreak++;
					Transform tf = col.transform;
					
					DropKey(tf.position);
					// Gold is credited at once in DropCoins; the coins that fly out are only
					// visual.
					DropCoins(chestGold, tf.position);
					
					col.gameObject.SetActive(false);
					scoreSc.ScoreUpdate(csSpawnManager.Inst.wave);
				}
								
				else if(col.tag.Equals(openTag)) {
					// Without a key the chest stays and nothing is spent, only a warning shows.
					if(numOfKey < 1) {
						ShowInfoMessege(csInfo.Inst.GetWarnKeyLetter());
						return;
					}
				
					PlaySound(9, 1f);
					chestBreak++;
					numOfKey--;
					keyLbl.text = numOfKey.ToString();
					
					col.gameObject.SetActive(false);
					csPotionManager.Inst.UseKey(col.transform.position);
				}
				
				else if(col.tag.Equals(torchMethod)) {
					col.SendMessage(torchMethod, SendMessageOptions.DontRequireReceiver);
				}
				
				else if(col.tag.Equals(pumpkinTag)) {
					PlaySound(8, 1f);
					pumpkinBreak++;
					Transform tf = col.transform;
					
					DropKey(tf.position);
					DropCoins(chestGold, tf.position);
					float random = Random.Range(0f, 1f);
					// 3.5% chance of two gems, each counted in acquiredGem and spawned from pool
					// item 0 at the tap point.
					if(random < 0.035f) {
						for(int i=0; i<2; i++) {
							Inst.acquiredGem++;
							Inst.GemUpdate();
							Transform temp = csObjectPool.Inst.GetItem(0);
							temp.position = clickPos;
							temp.gameObject.SetActive(true);
						}
					}
					col.gameObject.SetActive(false);
					scoreSc.ScoreUpdate(csSpawnManager.Inst.wave);
				}
			}
		}
	}
	
	public void TapToStart()
	{
		playerSc.AniRun();
		playerSc.StartCoroutine("Run");
		playerSc.StartCoroutine("FindTarget");
		tapToStartLbl.gameObject.SetActive(false);
		csSpawnManager.Inst.Spawn();
		csAdManager.Inst.BannerDestroy();
		
		// make pet run as well
		for(int i=0; i<pets.Length; i++) {
			pets[i].AniRun();
		}
	}
	
	// called when dialy reward is "gem"
	public void AddGems(int amount)
	{
		csData.Inst.gem += amount;
		csData.Inst.Set(csWords.GEM, (int)csData.Inst.gem);
		DisplayAward("redgem", amount);
		GemUpdate();
	}
	
	// if user wants more resources, show video
	public void ShowUnityAd()
	{
		if(csAdManager.Inst.GetReadyToReward()) {
			csAdManager.Inst.ShowRewardAd();
		}
	}
	
	// Announce later    ------ number
	public void DisplayAward(string str, int amount)
	{
		GameObject awardLblObj = awardLbl.gameObject;
		Transform awardLblTf = awardLbl.transform;
		// Cancelling first lets a new award restart the slide from y 1000 down to 0 instead of
		// fighting an earlier tween.
		LeanTween.cancel(awardLblObj);
		awardLblObj.SetActive(true);
		awardLblTf.localPosition = Vector3.up * 1000f;
		awardSpr.spriteName = str;
		awardLbl.text = amount.ToString();
		LeanTween.moveLocalY(awardLblObj, 0, 0.5f).setEase(LeanTweenType.easeSpring);
		
		// Repeated awards restart the 1 s hold rather than stacking several returns.
		StartCoroutine("InitReturnAward");
	}
	
	IEnumerator InitReturnAward()
	{
		// Stopping by name cancels a pending return; the one-frame wait lets the stop take effect
		// before the new one starts.
		StopCoroutine("ReturnAward");
		yield return new WaitForEndOfFrame();
		StartCoroutine("ReturnAward");
	}
	
	IEnumerator ReturnAward()
	{
		yield return new WaitForSeconds(1f);
		LeanTween.moveLocalY(awardLbl.gameObject, 1000f, 0.5f).setEase(LeanTweenType.easeSpring).setOnComplete(EndAward);
	}
	
	void EndAward()
	{
		awardLbl.gameObject.SetActive(false);
	}
	
	// when each button is clicked
	public void ButtonClick()
	{
		PlaySound(1, 1f);
	}
	
	// to prevent coin sound from being played multiple times 
	// stating condition that coin sound is not played (coinNoise = false)
	public void CoinSound()
	{
		// The flag clears at end of frame, so many coins in one frame play the sound once.
		if(coinNoise) { return; }
		
		coinNoise = true;
		PlaySound(13, 1f);
		StartCoroutine(RestoreCoinNoise());
	}
	
	// to prevent coin sound from being played multiple times 
	// stating condition that coin sound is not played (coinNoise = false)
	private bool coinNoise = false;
	IEnumerator RestoreCoinNoise()
	{
		yield return new WaitForEndOfFrame();
		coinNoise = false;
	}
	
	// play sound received by csSoundManager -> csSFXManager
	public void PlaySound(int id, float vol)
	{
		sfxSc.PlaySound(id, false, vol * csData.Inst.SfxVol);
	}
	
	// save progress when the player dies
	public void ProgressSave()
	{
		// With isGold30, 1000 gold becomes 1300; RoundToInt goes through float, so very large
		// totals lose precision.
		ACC_GOLD += isGold30 ? Mathf.RoundToInt(acquiredGold * 1.3f) : acquiredGold;
		ACC_GEM += acquiredGem;
		
		csData.Inst.gold += isGold30 ? Mathf.RoundToInt(acquiredGold * 1.3f) : acquiredGold;
		csData.Inst.gem += acquiredGem;
		// The cast from the obscured field picks the long overload of Set.
		csData.Inst.Set(csWords.GOLD, (long)csData.Inst.gold);
		csData.Inst.Set(csWords.GEM, (int)csData.Inst.gem);
		csData.Inst.Set(csWords.KILL, csData.Inst.kill);

		// Saved wave drops to whole blocks of 25 waves: wave 30 gives floor(29 * 0.04) = 1, times
		// WavePerStage.
		int wave = Mathf.FloorToInt( (csSpawnManager.Inst.wave - 1) * 0.04f) * csData.Inst.WavePerStage;
		csData.Inst.wave = wave;
		csData.Inst.Set(csWords.WAVE, (int)csData.Inst.wave);
		csData.Inst.WaveCheck(wave);
		csData.Inst.DeathCheck();
		
        // Cleared so a second call does not credit the same run twice.
        acquiredGold = 0;
        acquiredGem = 0;
	}
	
	// bgm after dying
	void GoOnBgm()
	{
		csMusic.Inst.ChangeBgm(1, 0, 0.3f, true);
	}
	
	// ending bgm
	void EndingBGM()
	{
		csMusic.Inst.ChangeBgm(1, 3, 1.0f, true);
	}
	
	// a fixed amount of gem is being hidden
	void HideFixGem()
	{
		float rate = Random.Range(0f, 1f);
		if(rate < 0.6f) {
			GameObject gemBox = failBox.transform.FindChild("Gem8").gameObject;
			gemBox.SetActive(false);
		}
	}
	
	// when the player dies
	public void Fail()
	{
		// Order matters: ProgressSave clears the run's gold and gems, and HiddenCheck then sets
		// the item flags.
		csMusic.Inst.ChangeBgm(1, 2, 1.0f, false);
		Invoke("EndingBGM", 3.674f);
		MakePetDie();
		ProgressSave();
		HiddenCheck();
		HideFixGem();
		scoreSc.SummitScore();
		
		// add analytics
		UnityAnalyticsIntegration.Inst.GameOver();
	}
	
	// make pet die by calling death animation
	public void MakePetDie()
	{
		for(int i=0; i<pets.Length; i++) {
			pets[i].AniDeath();
		}
	}
	
	// show gameover box 
	public void OpenFailBox()
	{
		if(! csData.Inst.GetBool(csWords.AD_POPUP_REMOVED)) {
			// The 180 s gap is measured from the last pop ad only; showing an interstitial does
			// not reset adTime.
			if( (Time.time - csData.Inst.adTime) > 180f ) {
				// Random.Range with ints excludes 4, so a pop ad is tried one time in four.
				int rate = Random.Range(0, 4);
				if(rate == 0) {
					if(csAdManager.Inst.GetReadyToPopAd()) {
						csData.Inst.adTime = Time.time;
						csAdManager.Inst.ShowPopAd();
					}
					// if PopAd and cached, show it
					else { // else, show interstitial
						csAdManager.Inst.ShowInterstitialAd();
					}
				}
				else {
					csAdManager.Inst.ShowInterstitialAd();
				}
			}
		}
		// The fail box opens 0.5 s later whether or not an ad was shown.
		Invoke("FailBox", 0.5f);
	}
	
	void FailBox()
	{
		failBox.SetActive(true);
	}
	
	
	// when game is over ==> save each condition that has been achieved
	void HiddenCheck()
	{
		// At most one hidden reward per run: every branch returns after granting, and nothing runs
		// while an earlier item event is pending.
		if(csData.Inst.itemEvent) { return; }
		
		// (torch / space) => skills : tomahawk
		if(firstTorch >= 10 && secondTorch == 0) {
			int target = 7;
			int equipped0 = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
			int equipped1 = csData.Inst.GetInt(csWords.POWER1_EQUIPPED);
			// Granted only when the item is in neither equip slot and its quantity is 0.
			if( (equipped0 != target) && (equipped1 != target) && (csData.Inst.GetInt(csWords.POWER_QUANT+target) == 0) ) {
				csGooglePlay.Inst.UnlockAcheive("CgkIg-iiqMEZEAIQBg");
				csData.Inst.learnBerserkEvent = true;
				csData.Inst.Set(csWords.POWER_QUANT+target, 1);
				return;
			}
		}
		
		// (box & orange box) => magic : orb
		if(barrelBreak == 1 && chestBreak == 1) {
			int target = 6;
			int equipped0 = csData.Inst.GetInt(csWords.MAGIC0_EQUIPPED);
			int equipped1 = csData.Inst.GetInt(csWords.MAGIC1_EQUIPPED);
			if( (equipped0 != target) && (equipped1 != target) && (csData.Inst.GetInt(csWords.MAGIC_QUANT+target) == 0) ) {
				csGooglePlay.Inst.UnlockAcheive("CgkIg-iiqMEZEAIQDA");
				csData.Inst.learnMagicEvent = true;
				csData.Inst.Set(csWords.MAGIC_QUANT+target, 1);
				return;
			}
		}
		
		// (magic slot && claw slot) => ring : bruno b ring
		if(firstSkill == 1 && secondSkill == 1) {
			int target = 6;
			int equipped0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
			int equipped1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
			if( (equipped0 != target) && (equipped1 != target) && (csData.Inst.GetInt(csWords.RING_QUANT+target) == 0) ) {
				csGooglePlay.Inst.UnlockAcheive("CgkIg-iiqMEZEAIQEg");
				csData.Inst.itemEvent = true;
				csData.Inst.itemString = "ring6";
				csData.Inst.Set(csWords.RING_QUANT+target, 1);
				return;
			}
		}
		
		// (use over 10 times magic skill & max lv of skills) => ring : uta wing
		if(firstSkill > 9) {
			bool totalCheck = true;
			// All skill levels 1 to 5 must be at least 100.
			for(int i=1; i<=5; i++) {
				int temp = csData.Inst.GetInt(csWords.LEVEL_SKILL+i);
				if(temp < 100) {
					totalCheck = false;
					break;
				}
			}
			
			if(totalCheck) {
				int target = 7;
				int equipped0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
				int equipped1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
				if( (equipped0 != target) && (equipped1 != target) && (csData.Inst.GetInt(csWords.RING_QUANT+target) == 0) ) {
					csGooglePlay.Inst.UnlockAcheive("CgkIg-iiqMEZEAIQEw");
					csData.Inst.itemEvent = true;
					csData.Inst.itemString = "ring7";
					csData.Inst.Set(csWords.RING_QUANT+target, 1);
					return;
				}
			}
		}
		
		// (torch at 617) => neck : pastel necklace
		if(secondTorch > 0) {
			// Running totals are kept across runs, but are added only if no earlier branch
			// returned.
			int save = csData.Inst.GetInt(csWords.TORCH);
			save += secondTorch;
			csData.Inst.Set(csWords.TORCH, save);
			// Strictly greater: a total of 617 is not enough, 618 is.
			if(save > 617) {
				int target = 6;
				int equipped0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
				int equipped1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
				if( (equipped0 != target) && (equipped1 != target) && (csData.Inst.GetInt(csWords.NECK_QUANT+target) == 0) ) {
					csGooglePlay.Inst.UnlockAcheive("CgkIg-iiqMEZEAIQGQ");
					csData.Inst.itemEvent = true;
					csData.Inst.itemString = "neck6";
					csData.Inst.Set(csWords.NECK_QUANT+target, 1);
					return;
				}
			}
		}
		
		// (box at 430) => neck : trooper's dog tag
		if(barrelBreak > 0) {
			int save = csData.Inst.GetInt(csWords.BOX);
			save += barrelBreak;
			csData.Inst.Set(csWords.BOX, save);
			if(save > 430) {
				int target = 7;
				int equipped0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
				int equipped1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
				if( (equipped0 != target) && (equipped1 != target) && (csData.Inst.GetInt(csWords.NECK_QUANT+target) == 0) ) {
					csGooglePlay.Inst.UnlockAcheive("CgkIg-iiqMEZEAIQGg");
					csData.Inst.itemEvent = true;
					csData.Inst.itemString = "neck7";
					csData.Inst.Set(csWords.NECK_QUANT+target, 1);
					return;
				}
			}
		}
	}
	
	// setup stats
	void SetStat()
	{
		playerSc.statSc.SetStat();
	}
	
	void SetHead()
	{
		int level = csData.Inst.GetInt(csWords.LEVEL_HEAD);
		string str = csData.Inst.GetHeadSprite(level);
		Transform picTf = playerSc.chTf.Find("Body/torso5/head6");
		tk2dSprite sprite = picTf.GetComponent<tk2dSprite>();
		sprite.SetSprite(str);
	}
	
	void SetTorso()
	{
		int level = csData.Inst.GetInt(csWords.LEVEL_TORSO);
		string str = csData.Inst.GetTorsoSprite(level);
		Transform picTf = playerSc.chTf.Find("Body/torso5");
		tk2dSprite sprite = picTf.GetComponent<tk2dSprite>();
		sprite.SetSprite(str);
	}
	
	void SetArm()
	{
		int level = csData.Inst.GetInt(csWords.LEVEL_ARM);
		string str = csData.Inst.GetArmSprite(level);
		Transform picTf = playerSc.chTf.Find("Body/torso5/leftArm2");
		tk2dSprite sprite = picTf.GetComponent<tk2dSprite>();
		sprite.SetSprite(str);
		
		picTf = playerSc.chTf.Find("Body/torso5/rightArm8");
		sprite = picTf.GetComponent<tk2dSprite>();
		sprite.SetSprite(str);
	}
	
	void SetLeg()
	{
		int level = csData.Inst.GetInt(csWords.LEVEL_LEG);
		string str = csData.Inst.GetLegSprite(level);
		Transform picTf = playerSc.chTf.Find("Body/leftReg3");
		tk2dSprite sprite = picTf.GetComponent<tk2dSprite>();
		sprite.SetSprite(str);
		
		picTf = playerSc.chTf.Find("Body/rightReg4");
		sprite = picTf.GetComponent<tk2dSprite>();
		sprite.SetSprite(str);
	}
	
	void SetWeapon()
	{
		int level = csData.Inst.GetInt(csWords.LEVEL_SWORD);
		string str = csData.Inst.GetSwordSprite(level);
		Transform handTf = playerSc.chTf.Find("Body/torso5/rightArm8/rightHand");
		// Loads the prefab from Resources at "Sword/" plus the sprite name and zeroes its rotation
		// and position under the hand so it sits in the grip.
		GameObject go = Instantiate(Resources.Load("Sword/" + str)) as GameObject;
		Transform weaponTf = go.transform;
		weaponTf.parent = handTf;
		weaponTf.localEulerAngles = Vector3.zero;
		weaponTf.localPosition = Vector3.zero;
	}
	
	// if shared, hide the box of one and show the box of the other
	public void ShareBtn(GameObject go1, GameObject go2)
	{
		go1.SetActive(false);
		go2.SetActive(true);
	}
	
	// accumulated coin amount on the right upper corner
	public void GoldUpdate()
	{
		// Shows saved gold plus this run's unsaved gold; "n0" adds group separators and no
		// decimals.
		goldLbl.text = ( ((long)csData.Inst.gold) + acquiredGold).ToString("n0");
	}
	
	// accumulated gem amount on the right upper corner
	public void GemUpdate()
	{
		gemLbl.text = ( ((int)csData.Inst.gem) + acquiredGem).ToString("n0");
	}
	
	// by chance, amount of key increases upon breaking barrels
	public void DropKey(Vector3 vec)
	{
		float random = Random.Range(0f, 1f);
		// ChanceTokey is compared against a value in 0..1, so 0 never drops and 1 always drops.
		if(random < csData.Inst.ChanceTokey) {
			++numOfKey;
			keyLbl.text = numOfKey.ToString();
			
			Transform tf = csObjectPool.Inst.GetItem(1);
			tf.position = vec;
			tf.gameObject.SetActive(true);
		}
	}
	
	// coins generate depending on the amount of gold
	// by using accumulated gold + a fixed amount of gold, gold text can be seen changing
	public void DropCoins(int gold, Vector3 vec)
	{
		acquiredGold += gold;
		GoldUpdate();
		StartCoroutine(GenerateCoin(gold, vec));
	}
	
	// coins generate depending on the amount of gold
	IEnumerator GenerateCoin(int gold, Vector3 vec)
	{
		// At most four coins per drop, 0.05 s apart. Gold 2500 gives tier 2 (300 left), tier 1
		// (80), then two tier 0 coins.
		int accumulatedCoin = 0;
		Transform tf = null;
		
		while(true) {
			if(gold > 0 && accumulatedCoin < 4) {
				if(gold > 1000000) {
					gold = 1000000; 
					tf = csObjectPool.Inst.GetCoins(5);
				}
				else if(gold >= 100000) {
					gold -= 10000 * 11 * 2; 
					tf = csObjectPool.Inst.GetCoins(4);
				}
				else if(gold >= 10000) {
					gold -= 1000 * 11 * 2; 
					tf = csObjectPool.Inst.GetCoins(3);
				}
				else if(gold >= 1000) {
					gold -= 100 * 11 * 2; 
					tf = csObjectPool.Inst.GetCoins(2);
				}
				else if(gold >= 100) {
					gold -= 10 * 11 * 2; 
					tf = csObjectPool.Inst.GetCoins(1);
				}
				else if(gold > 0) {
					gold -= 20; 
					tf = csObjectPool.Inst.GetCoins(0);
				}
				
				// vec is a copy, so setting z here leaves the caller's position unchanged.
				vec.z = -1f;
				tf.position = vec;
				tf.gameObject.SetActive(true);
				++accumulatedCoin;
				yield return new WaitForSeconds(0.05f);
			}
			else {
				break;
			}
		}
	}
	
	// Press key while (move || torch || boc || chest || mini-game) is not available
	public void ShowInfoMessege(string str)
	{
		infoLbl.text = str;
		infoLbl.gameObject.SetActive(true);
		StartCoroutine("InitHideInfoMessege");
	}
	
	IEnumerator InitHideInfoMessege()
	{
		// Repeated messages restart the 1 s hide timer instead of hiding early.
		StopCoroutine("HideInfoMessege");
		yield return new WaitForEndOfFrame();
		StartCoroutine("HideInfoMessege");
	}
	
	// hide after 1 second
	IEnumerator HideInfoMessege()
	{
		yield return new WaitForSeconds(1f);
		infoLbl.gameObject.SetActive(false);
	}
	
	
	// pause game by setting Time.timeScale to 0
	// callable by clicking pause button
	
	// when pausing game activate pausebox otherwise set timeScale normal
	public void PauseBtn()
	{
		pauseBox.SetActive(true);
		// Time.timeScale is global and survives scene loads, so every way out of pause must set it
		// back to 1.
		Time.timeScale = 0f;
	}
	
	// restart game
	public void RetryBtn()	{ 
		Time.timeScale = 1f;
		Application.LoadLevel( Application.loadedLevel ); 
	}
	
	// resume game
	public void ResumeBtn()	{
		Time.timeScale = 1f;
		pauseBox.SetActive(false);
		return;
	}

	// main button to load lobby
	// in this case, reset game timescale and inactive itemEvent
	public void MainBtn()	{
		Time.timeScale = 1f;
		
		if(csData.Inst.itemEvent) {
			csData.Inst.itemEvent = false;
			// The "load" scene reads sceneName to pick its target; the item event is cleared
			// before leaving.
			csData.Inst.sceneName = "-100";
			Application.LoadLevel("load");
		}
		else {
			csData.Inst.sceneName = "lobby";
			Application.LoadLevel("load");
		}
	}
}
