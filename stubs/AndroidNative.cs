// Stands in for the Android Native plug-in (Stan's Assets): Play billing, licence check, Google Play Games, Google+ button
using System;
using System.Collections.Generic;
using UnityEngine;

// made on first use on its own object that lives through scene loads; dropped on Engine.OnReset
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T inst;
	static SA_Singleton() { Engine.OnReset += () => inst = null; }
	public static T Instance
	{
		get
		{
			if (inst == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				inst = go.AddComponent<T>();
			}
			return inst;
		}
	}
}

public class AndroidNativeSettings
{
	public string base64EncodedPublicKey = "STAND_IN_PUBLIC_KEY";
	public static AndroidNativeSettings Instance { get { return new AndroidNativeSettings(); } }
}

// ---- billing ----
public class BillingResult
{
	public bool isSuccess;
	public string SKU;
	public BillingResult(bool ok, string sku) { isSuccess = ok; SKU = sku; }
}

public class GoogleProductTemplate { public string price; }

public class AndroidInventory
{
	public Dictionary<string, string> prices = new Dictionary<string, string>();
	public GoogleProductTemplate GetProductDetails(string sku) { return new GoogleProductTemplate { price = prices[sku] }; }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
	// only a test sets it: then a purchase answers paid
	public static bool paid;
	public static event Action<BillingResult> ActionBillingSetupFinished, ActionProductPurchased;
	static AndroidInAppPurchaseManager() { Engine.OnReset += () => { paid = false; ActionBillingSetupFinished = ActionProductPurchased = null; }; }

	// the products as the Play console lists them
	static Dictionary<string, string> listing = new Dictionary<string, string> {
		{ "gem1000", "$0.99" }, { "gem5000", "$4.99" }, { "gem10000", "$9.99" },
		{ "gem20000", "$19.99" }, { "gem30000", "$29.99" }, { "gem50000", "$49.99" } };

	public AndroidInventory inventory = new AndroidInventory();
	public List<string> owned = new List<string>();	// paid and not consumed yet

	// connects at once and loads the products
	public void LoadStore(string base64Key)
	{
		inventory.prices = listing;
		ActionBillingSetupFinished?.Invoke(new BillingResult(true, null));
	}

	// the store's payment screen: unpaid unless a test set paid; an owned product can't be bought again
	public void Purchase(string sku)
	{
		bool ok = paid && !owned.Contains(sku);
		if (ok) owned.Add(sku);
		Engine.Log("Google Play store: buy " + sku + " for " + listing[sku] + (ok ? ": paid" : ": not paid"));
		ActionProductPurchased?.Invoke(new BillingResult(ok, sku));
	}

	public void Consume(string sku) { owned.Remove(sku); }
}

// ---- licence: the check stays in force, always refused ----
public enum AN_LicenseRequestResult { RESULT_LICENSED, RESULT_NOT_LICENSED }

public class AN_LicenseManager : SA_Singleton<AN_LicenseManager>
{
	public static event Action<AN_LicenseRequestResult> OnLicenseRequestResult;
	static AN_LicenseManager() { Engine.OnReset += () => OnLicenseRequestResult = null; }
	public void StartLicenseRequest(string base64Key) { OnLicenseRequestResult?.Invoke(AN_LicenseRequestResult.RESULT_NOT_LICENSED); }
}

// ---- Google Play Games ----
public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }
public enum GPAchievementState { STATE_REVEALED, STATE_UNLOCKED }
public class GooglePlayConnectionResult { public bool IsSuccess = true; }
public class GP_AchievementResult { }
public class GPAchievement { public GPAchievementState state; }

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
	public static GPConnectionState State;
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
	static GooglePlayConnection() { Engine.OnReset += () => { State = GPConnectionState.STATE_DISCONNECTED; ActionConnectionResultReceived = null; }; }

	// signs in at once
	public void Connect()
	{
		State = GPConnectionState.STATE_CONNECTED;
		Engine.Log("Google Play Games: signed in");
		ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult());
	}
}

// keeps the unlocked achievements and the best score of each leaderboard
public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
	public static event Action<GP_AchievementResult> ActionAchievementUpdated;
	static GooglePlayManager() { Engine.OnReset += () => ActionAchievementUpdated = null; }
	public List<string> unlocked = new List<string>();
	public Dictionary<string, long> best = new Dictionary<string, long>();

	public void SubmitScoreById(string id, long score) { best.TryGetValue(id, out long b); best[id] = Math.Max(b, score); }
	// every achievement starts revealed
	public GPAchievement GetAchievement(string id) { return new GPAchievement { state = unlocked.Contains(id) ? GPAchievementState.STATE_UNLOCKED : GPAchievementState.STATE_REVEALED }; }
	public void UnlockAchievementById(string id)
	{
		if (unlocked.Contains(id)) return;
		unlocked.Add(id);
		Engine.Log("Google Play Games: achievement unlocked " + id);
		ActionAchievementUpdated?.Invoke(new GP_AchievementResult());
	}
	public void LoadAchievements() { }	// they are kept here
	public void ShowAchievementsUI() { Engine.Log("Google Play Games achievements: unlocked " + string.Join(", ", unlocked)); }
	public void ShowLeaderBoardById(string id) { best.TryGetValue(id, out long b); Engine.Log("Google Play Games leaderboard " + id + ": best " + b); }
}

// ---- Google+ +1 button ----
public enum AN_PlusBtnSize { SIZE_STANDARD }
public enum AN_PlusBtnAnnotation { ANNOTATION_BUBBLE }

public class AN_PlusButton
{
	string url;
	TextAnchor gravity;
	public bool IsShowed;
	public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation) { this.url = url; }
	public void SetGravity(TextAnchor g) { gravity = g; }
	public void Show() { IsShowed = true; Engine.Log("Google+ +1 button shown at " + gravity + " for " + url); }
	public void Hide() { IsShowed = false; Engine.Log("Google+ +1 button hidden"); }
}
