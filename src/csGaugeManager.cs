using UnityEngine;
using System.Collections;

public class csGaugeManager : MonoBehaviour {
	
	public UISprite skillGauge; // SP gauge bar
	public tk2dSprite pwrSpr; // sprite of power
	public GameObject tap;  
	
	// reducing factor (to decrease SP)
	private float skillReducingRate = 0.05f; 
	private float skillChargingRate = 0.015f;
	
	private GameObject aura;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt pwr0ID;	
	
	// 0 < skillTime < 1 (100)
	private float skillTime;
	public float SkillTime
	{
		get
		{
			return skillTime;
		}
		set
		{
			skillTime = value;
			if(skillTime <= 0f) { skillTime = 0f; }
		}
	}
	
	// name of the coroutine that drains SP while the power is active
	private const string powerTime = "PowerTime";
	private bool isPowerTime = false;
	public bool IsPowerTime
	{
		get
		{
			return isPowerTime;
		}
	}

	// singlton
	private static csGaugeManager inst;
	public static csGaugeManager Inst
	{
		get
		{
			if(inst == null) {
				inst = FindObjectOfType<csGaugeManager>();
			}
			return inst;
		}
	}
	
	// setup object and current stat
	void Start()
	{
		aura = csGameManager.Inst.playerSc.chTf.Find("Body/aura").gameObject;
		
		pwr0ID = csData.Inst.GetInt(csWords.POWER0_EQUIPPED);
		pwrSpr.SetSprite("pwr"+pwr0ID);
	}
	
	// set double reducing/charging rate
	public void SetDoubleSkillReducingRate()
	{
		// Halving the drain makes power last longer: at 0.05 per second a full gauge lasts 20 s,
		// halved 40 s.
		skillReducingRate *= 0.5f;
	}
	
	public void SetDoubleSkillChargingRate()
	{
		// At 0.015 per charge a full gauge takes 67 charges; doubled, 34.
		skillChargingRate *= 2f;
	}
	
	// mode for quick kill when player wants it and SP is not 0 nor powertime is not active
	public void BerserkerMode()
	{
		// Adding 1 fills the gauge at once; the doubled drain must be undone by EndBerserkerMode.
		skillTime += 1;
		PlusSkillTime();
		skillReducingRate *= 2f;
	}
	
	public void EndBerserkerMode()
	{
		skillReducingRate *= 0.5f;
	}
	
	// skillTime can not exceed 1
	public void PlusSkillTime()
	{
		// With power id 0 the gauge never charges.
		if(pwr0ID == 0) { return; }
		if(isPowerTime) { return; }
		
		skillTime += skillChargingRate;
		if(skillTime >= 1f) {
			skillTime = 1f;
			isPowerTime = true;
			tap.SetActive(true);
		}
		skillGauge.fillAmount = skillTime;
	}
	
	public void PowerPower()
	{
		if(! isPowerTime) { return; }
		// Power starts only from a full gauge.
		if(skillTime != 1f) { return; }
		
		StartCoroutine(powerTime);
		tap.SetActive(false);
	}
    
	// powerTime when tap button on the right upper corner is pressed
    IEnumerator PowerTime()
	{
		aura.SetActive(true);
		csGameManager.Inst.playerSc.statSc.SetPower(pwr0ID);
		
		while (true) {
			if(skillTime <= 0) {
				isPowerTime = false;
				aura.SetActive(false);
				csGameManager.Inst.playerSc.statSc.InitPower(pwr0ID);
				break;
			}
			else {
				// Drains with scaled time, so pausing also halts the drain.
				SkillTime -= Time.deltaTime * skillReducingRate;
				skillGauge.fillAmount = skillTime;
				yield return null;
			}
		}
	}
}
