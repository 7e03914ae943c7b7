/*
 * Runs the lobby screen: it rebuilds the character stat sheet and equipment icons from values
 * saved in csData, opens and closes the character, settings and achievement panels, and forwards
 * gold, gem, sound, ad, purchase and scene-change requests to the other singletons. UI buttons
 * call the public methods. Each Select method records which slot is open in istate before it calls
 * ShowUpgradeInfo, because one overload of ShowUpgradeInfo reads istate to pick its text. Update
 * closes the open panel when Escape is pressed or when QuitBtn has set the quit flag. Coroutines
 * started by name handle the short-lived info message and the award popup.
 */
using UnityEngine;
using System.Collections;

public class csLobbyManager : MonoBehaviour
{

    /// <summary>
    /// Sprite name prefixes. Each is joined with an equipped item id to form a sprite name, so id 0
    /// on the first ring slot gives "ring0".
    /// </summary>
    private const string medalStr = "medal";
    private const string ringStr = "ring";
    private const string neckStr = "neck";
    private const string skillStr = "skl";
    private const string powerStr = "pwr";

    public enum LOBBY_STATE
    {
        IDLE,
        CHARA,
        SETTING,
        ACHIEVE
    }

    /// <summary>
    /// Which panel is open. Update reads it to decide what Escape or the quit flag closes, and IDLE
    /// ignores both.
    /// </summary>
    public LOBBY_STATE lState;

    public enum ITEM_STATE
    {
        NONE,
        HEAD,
        TORSO,
        ARM,
        LEG,
        SWORD,
        RING0,
        RING1,
        NECK0,
        NECK1,
        MAGIC0,
        MAGIC1,
        POWER0,
        POWER1
    }

    /// <summary>
    /// The slot picked last in the character panel. ShowUpgradeInfo(int) branches on it, so every
    /// Select method must set it first.
    /// </summary>
    public ITEM_STATE istate;




    /// <summary>
    /// Placeholders for locked slots. Unlock uses index 0 for the skill slot, 1 for the neck slot
    /// and 2 for the ring slot.
    /// </summary>
    public GameObject[] fakeSlots = new GameObject[3];

    /// <summary>
    /// Unlock prompts, indexed the same way as fakeSlots. Unlock also restacks the visible ones
    /// vertically.
    /// </summary>
    public GameObject[] unlocks = new GameObject[3];

    /// <summary>
    /// Price labels for the six gem products, in the same order that BuyGem uses for its product
    /// indices 0 to 5.
    /// </summary>
    public UILabel[] payLbls = new UILabel[6];



    public tk2dSprite equipTapIconSpr;
    public tk2dSprite inventoryIconSpr;
    public tk2dSprite headIconSpr;
    public tk2dSprite torsoIconSpr;
    public tk2dSprite armIconSpr;
    public tk2dSprite legIconSpr;
    public tk2dSprite swdIconSpr;
    public tk2dSprite ring0IconSpr;
    public tk2dSprite ring1IconSpr;
    public tk2dSprite neck0IconSpr;
    public tk2dSprite neck1IconSpr;
    public tk2dSprite skl0IconSpr;
    public tk2dSprite skl1IconSpr;
    public tk2dSprite pwr0IconSpr;
    public tk2dSprite pwr1IconSpr;

    public UISprite awardSpr;

    public UISprite sfxVolBarSpr;
    public UISprite mscVolBarSpr;
    public UISprite sfxSpr;
    public UISprite mscSpr;

    public UILabel charaInfoLbl;
    public UILabel leftLvLbl;
    public UILabel rightLvLbl;
    public UILabel leftTextLbl;
    public UILabel rightTextLbl;
    public UILabel infoLbl;
    public UILabel awardLbl;
    public UILabel goldLbl;
    public UILabel gemLbl;
    public UILabel waveLbl;

    public Transform equipTapIconTf;
    public GameObject charaBox;
    public GameObject settingBox;


    public GameObject sklSlot;
    public GameObject nckSlot;
    public GameObject rngSlot;
    public GameObject achieveBox;

    csSoundManager sfxSc;
    /// <summary>
    /// Set by QuitBtn and cleared by Update once it has closed the open panel.
    /// </summary>
    bool quit;

    public static csLobbyManager Inst
    {
        get
        {
            return inst;
        }
    }

    static csLobbyManager inst;

    /// <summary>
    /// Publishes the singleton and applies the slot locks before any Start method runs, so the
    /// slots look right on the first frame.
    /// </summary>
    void Awake()
    {
        inst = this;
        sfxSc = GetComponent<csSoundManager>();
        Unlock();
    }
    /// <summary>
    /// Shows each extra slot, or its placeholder and unlock prompt, from the saved unlock flags,
    /// then stacks the prompts that are still showing. yy starts at -200 and drops 100 before each
    /// active prompt is placed. With all three locked, they sit at -300, -400 and -500. If only the
    /// neck slot is locked, index 0 is placed at -200 and index 1 at -300.
    /// </summary>
    public void Unlock()
    {
        int yy = -200;
        bool isUnlocked = csData.Inst.GetBool(csWords.SKILL_SLOT_ADD);
        sklSlot.SetActive(isUnlocked);
        fakeSlots[0].SetActive(!isUnlocked);
        unlocks[0].SetActive(!isUnlocked);

        isUnlocked = csData.Inst.GetBool(csWords.NECK_SLOT_ADD);
        nckSlot.SetActive(isUnlocked);
        fakeSlots[1].SetActive(!isUnlocked);
        unlocks[1].SetActive(!isUnlocked);

        isUnlocked = csData.Inst.GetBool(csWords.RING_SLOT_ADD);
        rngSlot.SetActive(isUnlocked);
        fakeSlots[2].SetActive(!isUnlocked);
        unlocks[2].SetActive(!isUnlocked);
        
        for (int i = 0; i < unlocks.Length; i++)
        {
            // An inactive prompt still gets a position but does not move yy down, so the visible
            // prompts stay 100 apart with no gaps.
            if (unlocks[i].activeSelf)
            {
                yy -= 100;
            }
            unlocks[i].transform.localPosition = new Vector3(0, yy, 0);
        }

    }
    /// <summary>
    /// Restores the mute icons and volume bars from saved settings, then fills in the stat sheet
    /// and currency labels, shows the Google+ button and the wave label, and creates the bottom
    /// banner unless ads were removed.
    /// </summary>
    void Start()
    {
        sfxSpr.spriteName = csData.Inst.isSFXMute ? "audioOff" : "audioOn";
        mscSpr.spriteName = csData.Inst.isMscMute ? "musicOff" : "musicOn";
        mscVolBarSpr.fillAmount = csData.Inst.MscVol;
        sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;


        DisplayCharaInfo();
        GoldUpdate();
        GemUpdate();

        csGooglePlusButton.Inst.ShowBtn();

        // The stored wave is shown plus one, so a saved wave of 0 reads "1 wave". Every language
        // other than English gets the Korean suffix.
        waveLbl.text = (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? ((int)(csData.Inst.wave) + 1) + " wave" : ((int)(csData.Inst.wave) + 1) + " 웨이브";

        if (!csData.Inst.GetBool(csWords.AD_BANNER_REMOVED))
        {
            csAdManager.Inst.CreateBannerBottomCenter();
        }
    }


    /// <summary>
    /// Copies the store price of each gem product into payLbls. It does nothing until csPay reports
    /// that it is initialised, so it has to be called again once that happens.
    /// </summary>
    public void PayInfo()
    {
        if (csPay.Inst.isInited)
        {
            payLbls[0].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(csPay.Inst.p1000).price;
            payLbls[1].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(csPay.Inst.p5000).price;
            payLbls[2].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(csPay.Inst.p10000).price;
            payLbls[3].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(csPay.Inst.p20000).price;
            payLbls[4].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(csPay.Inst.p30000).price;
            payLbls[5].text = SA_Singleton<AndroidInAppPurchaseManager>.Instance.inventory.GetProductDetails(csPay.Inst.p50000).price;
        }
    }


    /// <summary>
    /// Builds the stat text from base stats, part levels and the two ring and two neck slots, then
    /// updates every equipment icon. Part levels add a fixed amount per level first. Each slot then
    /// applies at most one effect because of its else-if chain, and the same effect in both slots
    /// stacks. With base attack 10, arm level 2 and ArmAtAmt 5, attack is 20. Ring id 4 in both
    /// slots gives RoundToInt(20*1.3)=26 and then RoundToInt(26*1.3)=34.
    /// </summary>
    public void DisplayCharaInfo()
    {
        int hp = csData.Inst.BasicHP;
        int sp = csData.Inst.BasicSp;
        int at = csData.Inst.BasicAt;
        int df = csData.Inst.BasicDf;
        int lk = csData.Inst.BasicLk;
        // ct and fa are bonuses added on top of luck for the crit and avoid rates. kp and da start
        // at 2 and 6.
        float ct = 0;
        float fa = 0;
        float kp = 2;
        float da = 6;

        int r0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
        int n0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);

        int r1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
        int n1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);

        int m0 = csData.Inst.GetInt(csWords.MAGIC0_EQUIPPED);
        int m1 = csData.Inst.GetInt(csWords.MAGIC1_EQUIPPED);
        int p0 = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
        int p1 = csData.Inst.GetInt(csWords.POWER1_EQUIPPED);

        int hl = csData.Inst.GetInt(csWords.LEVEL_HEAD);
        int tl = csData.Inst.GetInt(csWords.LEVEL_TORSO);
        int al = csData.Inst.GetInt(csWords.LEVEL_ARM);
        int ll = csData.Inst.GetInt(csWords.LEVEL_LEG);
		int sl = csData.Inst.GetInt(csWords.LEVEL_SWORD);


        hp += tl * csData.Inst.TorsoHpAmt;
        at += al * csData.Inst.ArmAtAmt + sl * csData.Inst.SwdAtAmt;
        df += ll * csData.Inst.LegDfAmt;

        // Collects lines for effects that have no number on the sheet. These are added to the end
        // of the label.
        string sps = string.Empty;

        // Ring ids 1, 3 and 6 add flat crit, luck or avoid. Ids 4 and 5 multiply the attack or
        // defence computed so far. Ids 2 and 7 only add a text line. Id 0 and unknown ids change
        // nothing.
        if (r0 == 1)
        {
            ct += 20;
        }
        else if (r0 == 4)
        {
            // The multiplier runs after the part bonuses, so it scales them too. The result is
            // rounded each time it is applied.
            at = Mathf.RoundToInt(at * 1.3f);
        }
        else if (r0 == 5)
        {
            df = Mathf.RoundToInt(df * 1.3f);
        }
        else if (r0 == 2)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]critical damage[-] +50%\r\n" : "[CC2EFA]치명타 피해[-] +50%\r\n";
        }
        else if (r0 == 3)
        {
            // Luck feeds both the crit and avoid rates, so +5 luck raises both shown percentages
            // by 5.
            lk += 5;
        }
        else if (r0 == 6)
        {
            fa += 20;
        }
        else if (r0 == 7)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]randomly cast a magic when cast the magic[-]\r\n" : "[CC2EFA]마법 사용시 알려진 마법을 확률적으로 시전[-]\r\n";
        }






        // The second ring slot uses the same id-to-effect table as the first. Its multipliers
        // apply to the value the first slot already produced.
        if (r1 == 1)
        {
            ct += 20;
        }
        else if (r1 == 4)
        {
            at = Mathf.RoundToInt(at * 1.3f);
        }
        else if (r1 == 5)
        {
            df = Mathf.RoundToInt(df * 1.3f);
        }
        else if (r1 == 2)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]critical damage[-] +50%\r\n" : "[CC2EFA]치명타 피해[-] +50%\r\n";
        }
        else if (r1 == 3)
        {
            lk += 5;
        }
        else if (r1 == 6)
        {
            fa += 20;
        }
        else if (r1 == 7)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]randomly cast a magic when cast the magic[-]\r\n" : "[CC2EFA]마법 사용시 알려진 마법을 확률적으로 시전[-]\r\n";
        }









        // Neck ids 1, 3 and 4 add knock-back power, mp or knock-back resistance. Ids 2 and 5 to 7
        // only add text lines.
        if (n0 == 1)
        {
            kp += 1;
        }
        else if (n0 == 2)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]magic power[-] +30%\r\n" : "[CC2EFA]마법 공격력[-] +30%\r\n";
        }
        else if (n0 == 3)
        {
            sp += 50;
        }
        else if (n0 == 4)
        {
            da += 4;
        }
        else if (n0 == 5)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]damage reduced by[-] 10%\r\n" : "[CC2EFA]피해 감소[-] 10%\r\n";
        }
        else if (n0 == 6)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]duration of berserker[-] x2\r\n" : "[CC2EFA]버서커 지속 시간[-] x2\r\n";
        }
        else if (n0 == 7)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]berserker charging rate[-] x2\r\n" : "[CC2EFA]버서커 충전율[-] 두배\r\n";
        }



        if (n1 == 1)
        {
            kp += 1;
        }
        else if (n1 == 2)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]magic power[-] +30%\r\n" : "[CC2EFA]마법 공격력[-] +30%\r\n";
        }
        else if (n1 == 3)
        {
            sp += 50;
        }
        else if (n1 == 4)
        {
            da += 4;
        }
        else if (n1 == 5)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]damage reduced by[-] 10%\r\n" : "[CC2EFA]피해 감소[-] 10%\r\n";
        }
        else if (n1 == 6)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]duration of berserker[-] x2\r\n" : "[CC2EFA]버서커 지속 시간[-] 두배\r\n";
        }
        else if (n1 == 7)
        {
            sps += (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? "[CC2EFA]berserker charging rate[-] x2\r\n" : "[CC2EFA]버서커 충전율[-] 두배\r\n";
        }


        if (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH)
        {

            // The rates are luck plus the ring bonus. For example, luck 5 plus one ring id 3 (luck
            // 10) and one ring id 1 (ct 20) shows a 30% crit rate.
            charaInfoLbl.text = "[58FA58]hp[-] " + hp + "\r\n" +
                "[58FA58]mp[-] " + sp + "\r\n" +
                "[FE2E2E]atk[-] " + at + "\r\n" +
                "[5882FA]def[-] " + df + "\r\n" +
                "[FE2E9A]lck[-] " + lk + "\r\n" +
                "[ffff00]critical rate[-] " + (lk + ct) + "%\r\n" +
                "[ffff00]avoid rate[-] " + (lk + fa) + "%\r\n" +
                "[ffff00]knock-Back power[-] " + (kp) + "\r\n" +
                "[ffff00]knock-back resistance[-] " + (da) + "\r\n"
                ;
        }
        else
        {

            charaInfoLbl.text = "[58FA58]체력[-] " + hp + "\r\n" +
                "[58FA58]마력[-] " + sp + "\r\n" +
                "[FE2E2E]공격력[-] " + at + "\r\n" +
                "[5882FA]방어력[-] " + df + "\r\n" +
                "[FE2E9A]행운[-] " + lk + "\r\n" +
                "[ffff00]치명타율[-] " + (lk + ct) + "%\r\n" +
                "[ffff00]회피율[-] " + (lk + fa) + "%\r\n" +
                "[ffff00]넉백 파워[-] " + (kp) + "\r\n" +
                "[ffff00]넉백 저항[-] " + (da) + "\r\n"
                ;
        }

        charaInfoLbl.text += sps;

        // Icons come from the prefix plus the id, so an empty slot (id 0) uses the "0" sprite of
        // each set.
        ring0IconSpr.SetSprite(ringStr + r0);
        neck0IconSpr.SetSprite(neckStr + n0);

        ring1IconSpr.SetSprite(ringStr + r1);
        neck1IconSpr.SetSprite(neckStr + n1);

        skl0IconSpr.SetSprite(skillStr + m0);
        skl1IconSpr.SetSprite(skillStr + m1);
        pwr0IconSpr.SetSprite(powerStr + p0);
        pwr1IconSpr.SetSprite(powerStr + p1);

        headIconSpr.SetSprite(csData.Inst.GetHeadSprite(hl));
        torsoIconSpr.SetSprite(csData.Inst.GetTorsoSprite(tl));
        armIconSpr.SetSprite(csData.Inst.GetArmSprite(al));
        legIconSpr.SetSprite(csData.Inst.GetLegSprite(ll));
        swdIconSpr.SetSprite(csData.Inst.GetSwordSprite(sl));
        // Passes the total of the five part levels on to csData.
        csData.Inst.LevelCheck(hl + tl + al + ll + sl);
    }


    /// <summary>
    /// Each open panel closes the same way: it clears quit, returns to IDLE, hides the panel and
    /// plays sound 0. The achievement panel is moved off screen to y 1000 instead of being
    /// deactivated.
    /// </summary>
    void Update()
    {
        switch (lState)
        {
            case (LOBBY_STATE.IDLE):
                break;

            case (LOBBY_STATE.CHARA):
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    quit = false;
                    lState = LOBBY_STATE.IDLE;
                    charaBox.SetActive(false);
                    PlaySound(0, 1);
                }
                break;

            case (LOBBY_STATE.SETTING):
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    quit = false;
                    lState = LOBBY_STATE.IDLE;
                    settingBox.SetActive(false);
                    PlaySound(0, 1);
                }
                break;

            case (LOBBY_STATE.ACHIEVE):
                if (Input.GetKeyDown(KeyCode.Escape) || quit)
                {
                    quit = false;
                    lState = LOBBY_STATE.IDLE;
                    LeanTween.moveLocalY(achieveBox, 1000f, 0.01f);
                    PlaySound(0, 1);
                }
                break;
        }
    }




    /// <summary>
    /// "n0" formats with group separators and no decimals, using the current culture, so 12345
    /// shows as 12,345 with a comma culture.
    /// </summary>
    public void GoldUpdate()
    {
        goldLbl.text = csData.Inst.gold.ToString("n0");
    }





    public void GemUpdate()
    {
        gemLbl.text = csData.Inst.gem.ToString("n0");
    }

    /// <summary>
    /// Changes the in-memory total, saves it as an int, plays the award popup and refreshes the
    /// label. The order matters because the label reads the updated field.
    /// </summary>
    public void AddGems(int amount)
    {
        csData.Inst.gem += amount;
        csData.Inst.Set(csWords.GEM, (int)csData.Inst.gem);
        DisplayAward("redgem", amount);
        GemUpdate();
    }

    /// <summary>
    /// Same flow as AddGems, but the total is saved as a long.
    /// </summary>
    public void AddGold(int amount)
    {
        csData.Inst.gold += amount;
        csData.Inst.Set(csWords.GOLD, (long)csData.Inst.gold);
        DisplayAward("gold", amount);
        GoldUpdate();
    }











    public void ButtonClick()
    {
        PlaySound(1, 1);
    }

    public void ButtonNot()
    {
        PlaySound(2, 1);
    }


    /// <summary>
    /// Every sound is scaled by the saved SFX volume. The ids used here are 0 when a panel closes,
    /// 1 for a click and 2 for a refusal.
    /// </summary>
    public void PlaySound(int id, float vol = 1f)
    {
        sfxSc.PlaySound(id, false, vol * csData.Inst.SfxVol);
    }

    public void QuitBtn()
    {
        quit = true;
    }

    /// <summary>
    /// The quit box appears after a 0.1 s delay. When popup ads are not removed, the ad manager is
    /// told the player wants to exit and an interstitial is shown.
    /// </summary>
    public void ExitGame(GameObject go)
    {
        StartCoroutine("OpenQuitBox", go);
        if (!csData.Inst.GetBool(csWords.AD_POPUP_REMOVED))
        {
            csAdManager.Inst.wantToExit = true;
            csAdManager.Inst.ShowInterstitialAd();
        }
    }

    IEnumerator OpenQuitBox(GameObject go)
    {
        yield return new WaitForSeconds(0.1f);
        go.SetActive(true);
    }

    /// <summary>
    /// Quits straight away when popup ads were removed. Otherwise it quits only after the ad
    /// manager has set isCloseReady, and does nothing until then.
    /// </summary>
    public void QuitYes()
    {
        if (csData.Inst.GetBool(csWords.AD_POPUP_REMOVED))
        {
            Application.Quit();
        }
        else if (csAdManager.Inst.isCloseReady)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// Clears both exit flags on the ad manager so that a later ad close does not count as
    /// permission to quit.
    /// </summary>
    public void QuitNo(GameObject go)
    {
        csAdManager.Inst.wantToExit = false;
        csAdManager.Inst.isCloseReady = false;
        go.SetActive(false);
    }

    /// <summary>
    /// Removes the banner, then picks the scene. In Korean only, an unseen story scene loads by the
    /// story number as its scene name: scene 0 at any non-negative wave, scene 1 from wave 200,
    /// scene 2 from wave 500. For example, story 1 at wave 150 falls through. Otherwise sceneName
    /// is set to "battle" and the "load" scene opens.
    /// </summary>
    public void BattleBtn()
    {
        csAdManager.Inst.BannerDestroy();
        if (Linguist.Inst.currentLanguage == LanguageUID.KOREAN)
        {
            int story = csData.Inst.GetInt(csWords.STORY);

            if ((int)csData.Inst.wave >= 0 && story == 0)
            {
                Application.LoadLevel(story.ToString());
                return;
            }
            else if ((int)csData.Inst.wave >= 200 && story == 1)
            {
                Application.LoadLevel(story.ToString());
                return;
            }
            else if ((int)csData.Inst.wave >= 500 && story == 2)
            {
                Application.LoadLevel(story.ToString());
                return;
            }
        }

        csData.Inst.sceneName = "battle";
        Application.LoadLevel("load");
    }

    public void SettingBtn()
    {
        lState = LOBBY_STATE.SETTING;
        settingBox.SetActive(true);
    }

    /// <summary>
    /// Shows a rewarded video only when the ad manager reports one is ready. Otherwise the tap is
    /// ignored.
    /// </summary>
    public void WatchVideoAD()
    {
        if (csAdManager.Inst.GetReadyToReward())
        {
            csAdManager.Inst.ShowRewardAd();
        }
    }

    /// <summary>
    /// Flips the saved SFX mute flag and its icon. The value stored under csWords.SFX is the new
    /// mute state.
    /// </summary>
    public void SFXSpeaker()
    {
        if (csData.Inst.isSFXMute)
        {
            csData.Inst.isSFXMute = false;
            sfxSpr.spriteName = "audioOn";
            csData.Inst.Set(csWords.SFX, false);
        }
        else
        {
            csData.Inst.isSFXMute = true;
            sfxSpr.spriteName = "audioOff";
            csData.Inst.Set(csWords.SFX, true);
        }
    }

    /// <summary>
    /// Same toggle for music. It also switches csMusic on or off straight away.
    /// </summary>
    public void MusicSpeaker()
    {
        if (csData.Inst.isMscMute)
        {
            csData.Inst.isMscMute = false;
            mscSpr.spriteName = "musicOn";
            csMusic.Inst.TurnOn();
            csData.Inst.Set(csWords.MUSIC, false);
        }
        else
        {
            csData.Inst.isMscMute = true;
            mscSpr.spriteName = "musicOff";
            csMusic.Inst.TurnOff();
            csData.Inst.Set(csWords.MUSIC, true);
        }
    }





    /// <summary>
    /// Steps the SFX volume by 0.2 and redraws the bar from the value read back from csData.
    /// </summary>
    public void SfxVolumeUp()
    {
        csData.Inst.SfxVol += 0.2f;
        sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
    }

    public void SfxVolumeDown()
    {
        csData.Inst.SfxVol -= 0.2f;
        sfxVolBarSpr.fillAmount = csData.Inst.SfxVol;
    }



    /// <summary>
    /// Opens the character panel. Any pending "learned" events are shown once and cleared first. If
    /// both are set, the magic message replaces the berserk one in the same label.
    /// </summary>
    public void SelectRoom()
    {
        if (csData.Inst.learnBerserkEvent)
        {
            csData.Inst.learnBerserkEvent = false;
            ShowInfoMessege(csInfo.Inst.GetLearnPowerLetter());
        }

        if (csData.Inst.learnMagicEvent)
        {
            csData.Inst.learnMagicEvent = false;
            ShowInfoMessege(csInfo.Inst.GetLearnMagicLetter());
        }

        lState = LOBBY_STATE.CHARA;
        charaBox.SetActive(true);
    }




    /// <summary>
    /// Shared text for upgrades that grow by a fixed amount per level. The left side shows the
    /// total at lvl and the right side the per-level gain. For example, torso level 3 with
    /// TorsoHpAmt 20 shows 60 and +20.
    /// </summary>
    public void ShowUpgradeInfo(int lvl, int first, string str)
    {
        InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl.ToString(), csInfo.Inst.GetLevelLetter() + (lvl + 1).ToString(),
            csInfo.Inst.GetMaxHeadLevelLetter() + "\r\n" + str + (lvl * first).ToString(), "\r\n\r\n" + str + "+" + first);
    }



    public void ShowHead(int lvl)
    {
        InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl.ToString(), csInfo.Inst.GetLevelLetter() + (lvl + 1).ToString(), csInfo.Inst.GetHeadLevelLetter(), string.Empty);
    }

    /// <summary>
    /// Every Select method follows the same order: reset the inventory, set istate, set the tab
    /// icons, fill the info text, update the cost. The head tab icon is offset by -24 while the
    /// others sit at 0.
    /// </summary>
    public void SelectHead()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.HEAD;
        int headLv = csData.Inst.GetInt(csWords.LEVEL_HEAD);
        SetTapIcons(csData.Inst.GetHeadSprite(headLv), -24, "empty");
        ShowHead(headLv);
        csInventory.Inst.UpgradeCostUpdate(headLv);
    }

    public void SelectTorso()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.TORSO;
        int torsoLv = csData.Inst.GetInt(csWords.LEVEL_TORSO);
        SetTapIcons(csData.Inst.GetTorsoSprite(torsoLv), 0, "empty");
        ShowUpgradeInfo(torsoLv, csData.Inst.TorsoHpAmt, csInfo.Inst.GetHpLetter());
        csInventory.Inst.UpgradeCostUpdate(torsoLv);
    }

    public void SelectArm()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.ARM;

        int armLv = csData.Inst.GetInt(csWords.LEVEL_ARM);
        SetTapIcons(csData.Inst.GetArmSprite(armLv), 0, "empty");
        ShowUpgradeInfo(armLv, csData.Inst.ArmAtAmt, csInfo.Inst.GetAtkLetter());
        csInventory.Inst.UpgradeCostUpdate(armLv);
    }

    public void SelectLeg()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.LEG;

        int legLv = csData.Inst.GetInt(csWords.LEVEL_LEG);
        SetTapIcons(csData.Inst.GetLegSprite(legLv), 0, "empty");
        ShowUpgradeInfo(legLv, csData.Inst.LegDfAmt, csInfo.Inst.GetDefLetter());
        csInventory.Inst.UpgradeCostUpdate(legLv);
    }

    public void SelectSword()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.SWORD;

        int swdLv = csData.Inst.GetInt(csWords.LEVEL_SWORD);
        SetTapIcons(csData.Inst.GetSwordSprite(swdLv), 0, "empty");
        // Uses the one-argument overload. Because istate is SWORD, it reaches that overload's
        // final branch, which shows sword attack.
        ShowUpgradeInfo(swdLv);
        csInventory.Inst.UpgradeCostUpdate(swdLv);
    }

    /// <summary>
    /// Reads the equipped skill id and then its level from a key built from LEVEL_SKILL plus the
    /// id. Two int arguments select the (id, lvl) overload of ShowUpgradeInfo.
    /// </summary>
    public void SelectSkill0()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.MAGIC0;
        int s0 = csData.Inst.GetInt(csWords.MAGIC0_EQUIPPED);
        int lvl = csData.Inst.GetInt(csWords.LEVEL_SKILL + s0);
        SetTapIcons(skillStr + s0, 0, skillStr + s0);
        ShowUpgradeInfo(s0, lvl);
        csInventory.Inst.UpgradeCostUpdate(lvl);
        csInventory.Inst.ShowItemInTheInventory();
    }

    public void SelectSkill1()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.MAGIC1;
        int s1 = csData.Inst.GetInt(csWords.MAGIC1_EQUIPPED);
        int lvl = csData.Inst.GetInt(csWords.LEVEL_SKILL + s1);
        SetTapIcons(skillStr + s1, 0, skillStr + s1);
        ShowUpgradeInfo(s1, lvl);
        csInventory.Inst.UpgradeCostUpdate(lvl);
        csInventory.Inst.ShowItemInTheInventory();
    }

    /// <summary>
    /// Power, ring and neck slots have no levels. The cost is updated with 0, and the equipped id
    /// is passed as lvl to ShowUpgradeInfo(int), which describes the item by id.
    /// </summary>
    public void SelectPower0()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.POWER0;
        int p0 = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
        SetTapIcons(powerStr + p0, 0, powerStr + p0);
        csInventory.Inst.ShowItemInTheInventory();
        csInventory.Inst.UpgradeCostUpdate(0);
        ShowUpgradeInfo(p0);
    }

    public void SelectPower1()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.POWER1;
        int p1 = csData.Inst.GetInt(csWords.POWER1_EQUIPPED);
        SetTapIcons(powerStr + p1, 0, powerStr + p1);
        csInventory.Inst.ShowItemInTheInventory();
        csInventory.Inst.UpgradeCostUpdate(0);
        ShowUpgradeInfo(p1);
    }

    public void SelectRing()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.RING0;
        int r0 = csData.Inst.GetInt(csWords.RING0_EQUIPPED);
        SetTapIcons(ringStr + r0, 0, ringStr + r0);
        csInventory.Inst.ShowItemInTheInventory();
        csInventory.Inst.UpgradeCostUpdate(0);
        ShowUpgradeInfo(r0);
    }

    public void SelectRing1()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.RING1;
        int r1 = csData.Inst.GetInt(csWords.RING1_EQUIPPED);
        SetTapIcons(ringStr + r1, 0, ringStr + r1);
        csInventory.Inst.ShowItemInTheInventory();
        csInventory.Inst.UpgradeCostUpdate(0);
        ShowUpgradeInfo(r1);
    }

    public void SelectNeck()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.NECK0;
        int n0 = csData.Inst.GetInt(csWords.NECK0_EQUIPPED);
        SetTapIcons(neckStr + n0, 0, neckStr + n0);
        csInventory.Inst.ShowItemInTheInventory();
        csInventory.Inst.UpgradeCostUpdate(0);
        ShowUpgradeInfo(n0);
    }

    public void SelectNeck1()
    {
        csInventory.Inst.InitInventory();
        istate = ITEM_STATE.NECK1;
        int n1 = csData.Inst.GetInt(csWords.NECK1_EQUIPPED);
        SetTapIcons(neckStr + n1, 0, neckStr + n1);
        csInventory.Inst.ShowItemInTheInventory();
        csInventory.Inst.UpgradeCostUpdate(0);
        ShowUpgradeInfo(n1);
    }

    /// <summary>
    /// Sets the equipped icon, moves it vertically by i and sets the inventory icon.
    /// </summary>
    void SetTapIcons(string str0, int i, string str1)
    {
        equipTapIconSpr.SetSprite(str0);
        equipTapIconTf.localPosition = Vector3.up * i;
        inventoryIconSpr.SetSprite(str1);
    }

    /// <summary>
    /// Writes the four info labels: current level, next level, current effect and per-level gain.
    /// </summary>
    void InsertInfomationText(string str0, string str1, string str2, string str3)
    {
        leftLvLbl.text = str0;
        rightLvLbl.text = str1;
        leftTextLbl.text = str2;
        rightTextLbl.text = str3;
    }

    /// <summary>
    /// Describes the skill with the given id at level lvl. Id 0 clears the labels. Ids 3, 4 and 6
    /// show a multiplier of 1 + lvl*power*0.01, so power 10 at level 3 shows 1.3 and +0.1. Other
    /// ids show a flat lvl*power, so power 25 at level 2 shows 50 and +25.
    /// </summary>
    public void ShowUpgradeInfo(int id, int lvl)
    {
        if (id == 0)
        {
            InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
        }
        else if (id == 3)
        {
            InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl.ToString(), csInfo.Inst.GetLevelLetter() + (lvl + 1).ToString(),
                                 csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetDurationLetter() + (1f  + lvl * csData.Inst.GetMagicPower(id) * 0.01f), "\r\n" + 
                                 csInfo.Inst.GetDurationLetter() + "+" + csData.Inst.GetMagicPower(id) * 0.01f);
        }else if (id == 4)
        {
            InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl.ToString(), csInfo.Inst.GetLevelLetter() + (lvl + 1).ToString(),
                                 csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetChanceLetter() + (1f + lvl * csData.Inst.GetMagicPower(id) * 0.01f), "\r\n" + 
                                 csInfo.Inst.GetChanceLetter() + "+" + csData.Inst.GetMagicPower(id) * 0.01f);
        }else if (id == 6)
        {
            InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl.ToString(), csInfo.Inst.GetLevelLetter() + (lvl + 1).ToString(),
                                 csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetFactorLetter() + (1f + lvl * csData.Inst.GetMagicPower(id) * 0.01f), "\r\n" + 
                                 csInfo.Inst.GetFactorLetter() + "+"  + csData.Inst.GetMagicPower(id) * 0.01f);
        }else
        {
            InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl.ToString(), csInfo.Inst.GetLevelLetter() + (lvl + 1).ToString(),
                                 csInfo.Inst.GetMagicExplication(id) + csInfo.Inst.GetPowerLetter() + (lvl * csData.Inst.GetMagicPower(id)), "\r\n" + 
                                 csInfo.Inst.GetPowerLetter() + "+" + csData.Inst.GetMagicPower(id));
        }
    }

    /// <summary>
    /// Branches on istate, so the caller must set istate first. For ring, neck and power slots, lvl
    /// holds the equipped item id, and 0 clears the labels. Any other state shows sword attack per
    /// level using SwdAtAmt.
    /// </summary>
    public void ShowUpgradeInfo(int lvl)
    {
        if (istate == ITEM_STATE.RING0 || istate == ITEM_STATE.RING1)
        {
            if (lvl == 0)
            {
                InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                InsertInfomationText(string.Empty, string.Empty, csInfo.Inst.GetRingExplication(lvl), string.Empty);
            }
        }
        else if (istate == ITEM_STATE.NECK0 || istate == ITEM_STATE.NECK1)
        {
            if (lvl == 0)
            {
                InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                InsertInfomationText(string.Empty, string.Empty, csInfo.Inst.GetNeckExplication(lvl), string.Empty);
            }
        }
        else if (istate == ITEM_STATE.POWER0 || istate == ITEM_STATE.POWER1)
        {
            if (lvl == 0)
            {
                InsertInfomationText(string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                InsertInfomationText(string.Empty, string.Empty, csInfo.Inst.GetBerserkerExplication(lvl), string.Empty);
            }
        }
        else
        {
            InsertInfomationText(csInfo.Inst.GetLevelLetter() + lvl.ToString(), csInfo.Inst.GetLevelLetter() + (lvl + 1).ToString(),
                                    csInfo.Inst.GetAtkLetter() + (lvl * csData.Inst.SwdAtAmt), csInfo.Inst.GetAtkLetter() + "+" + csData.Inst.SwdAtAmt);
        }
    }

    /// <summary>
    /// Shows the message and restarts its one-second hide timer. Because the coroutines are started
    /// by name, StopCoroutine can cancel a hide left from an earlier message.
    /// </summary>
    public void ShowInfoMessege(string str)
    {
        infoLbl.text = str;
        infoLbl.gameObject.SetActive(true);
        StartCoroutine("InitHideInfoMessege");
    }

    /// <summary>
    /// Stops the pending hide, waits one frame and then starts a new one, so each new message stays
    /// up for a full second.
    /// </summary>
    IEnumerator InitHideInfoMessege()
    {
        StopCoroutine("HideInfoMessege");
        yield return new WaitForEndOfFrame();
        StartCoroutine("HideInfoMessege");
    }

    IEnumerator HideInfoMessege()
    {
        yield return new WaitForSeconds(1f);
        infoLbl.gameObject.SetActive(false);
    }

    /// <summary>
    /// Cancels any tween on the popup, puts it at y 1000 and eases it to y 0 over 0.5 s. One second
    /// later, ReturnAward eases it back up and EndAward hides it.
    /// </summary>
    public void DisplayAward(string str, int amount)
    {
        GameObject go = awardLbl.gameObject;
        Transform tf = awardLbl.transform;
        LeanTween.cancel(go);
        go.SetActive(true);
        tf.localPosition = Vector3.up * 1000f;
        awardSpr.spriteName = str;
        awardLbl.text = amount.ToString();
        LeanTween.moveLocalY(go, 0f, 0.5f).setEase(LeanTweenType.easeOutCubic);
        StartCoroutine("InitReturnAward");

    }

    /// <summary>
    /// Same restart pattern as InitHideInfoMessege, so rapid awards extend the display instead of
    /// hiding it early.
    /// </summary>
    IEnumerator InitReturnAward()
    {
        StopCoroutine("ReturnAward");
        yield return new WaitForEndOfFrame();
        StartCoroutine("ReturnAward");
    }

    IEnumerator ReturnAward()
    {
        yield return new WaitForSeconds(1f);
        LeanTween.moveLocalY(awardLbl.gameObject, 1000f, 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(EndAward);
    }

    void EndAward()
    {
        awardLbl.gameObject.SetActive(false);
    }

    public void CreditBtn(GameObject go)
    {
        StartCoroutine(Crediting(go));
    }

    /// <summary>
    /// Shows the credits object and then checks every frame, hiding it on a left click or tap.
    /// </summary>
    IEnumerator Crediting(GameObject go)
    {
        go.SetActive(true);

        while (true)
        {
            yield return null;
            if (Input.GetMouseButtonDown(0))
            {
                go.SetActive(false);
            }

        }
    }

    /// <summary>
    /// The button's GameObject name must parse as an integer. Names 0 to 5 buy the matching
    /// product, and any other number does nothing.
    /// </summary>
    public void BuyGem(GameObject go)
    {
        int num = int.Parse(go.name);
        switch (num)
        {
            case 0:
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(csPay.Inst.p1000);
                break;
            case 1:
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(csPay.Inst.p5000);
                break;
            case 2:
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(csPay.Inst.p10000);
                break;
            case 3:
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(csPay.Inst.p20000);
                break;
            case 4:
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(csPay.Inst.p30000);
                break;
            case 5:
                SA_Singleton<AndroidInAppPurchaseManager>.Instance.Purchase(csPay.Inst.p50000);
                break;
        }
    }

    /// <summary>
    /// Opens the achievement panel by moving it to y 160 almost instantly. Update moves it back to
    /// y 1000 to close it.
    /// </summary>
    public void OpenAchievementBox()
    {
        lState = LOBBY_STATE.ACHIEVE;
        LeanTween.moveLocalY(achieveBox, 160f, 0.01f);
    }

    public void Achievement()
    {
        csGooglePlay.Inst.ShowAchievement();
    }

    IEnumerator Ach()
    {
        yield return new WaitForEndOfFrame();
        csGooglePlay.Inst.ShowAchievement();
    }
    public void Leaderboard()
    {
        csGooglePlay.Inst.ShowLeaderBoards();
    }

}
