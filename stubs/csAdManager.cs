// Stands in for the ad networks (banner, interstitial, pop-up, reward video) behind the name the game calls: csAdManager
using UnityEngine;

public class csAdManager
{
	static csAdManager inst;
	static csAdManager() { Engine.OnReset += () => inst = null; }
	public static csAdManager Inst { get { if (inst == null) inst = new csAdManager(); return inst; } }

	public bool wantToExit, isCloseReady;
	bool banner;

	public void CreateBannerBottomCenter() { banner = true; Engine.Log("Ad: banner shown at the bottom centre"); }
	public void BannerDestroy() { if (banner) Engine.Log("Ad: banner removed"); banner = false; }

	// shown while the player wants to quit: closed at once, so the quit box may go on
	public void ShowInterstitialAd()
	{
		if (wantToExit) isCloseReady = true;
		Engine.Log(wantToExit ? "Ad: interstitial shown and closed" : "Ad: interstitial shown");
	}

	public bool GetReadyToPopAd() { return true; }
	public void ShowPopAd() { Engine.Log("Ad: pop-up shown"); }
	public bool GetReadyToReward() { return true; }
	public void ShowRewardAd() { Engine.Log("Ad: reward video shown"); }
}
