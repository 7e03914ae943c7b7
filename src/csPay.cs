using UnityEngine;

// the gem store: packs bought through Google Play billing
public class csPay : MonoBehaviour {

	// product ids: the number is the pack's gems
	public string p1000 = "gem1000";
	public string p5000 = "gem5000";
	public string p10000 = "gem10000";
	public string p20000 = "gem20000";
	public string p30000 = "gem30000";
	public string p50000 = "gem50000";
	[HideInInspector]
	public bool isInited;

	static csPay inst;
	public static csPay Inst
	{
		get
		{
			if(inst == null) {
				inst = FindObjectOfType<csPay>();
			}
			return inst;
		}
	}

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		SA_Singleton<AndroidInAppPurchaseManager>.Instance.LoadStore(AndroidNativeSettings.Instance.base64EncodedPublicKey);
	}

	void OnBillingConnected(BillingResult result)
	{
		isInited = result.isSuccess;
	}

	// paid: the pack's gems, then the purchase is consumed so it can be bought again
	void OnProductPurchased(BillingResult result)
	{
		if(result.isSuccess) {
			csLobbyManager.Inst.AddGems(int.Parse(result.SKU.Substring(3)));
			SA_Singleton<AndroidInAppPurchaseManager>.Instance.Consume(result.SKU);
		}
	}
}
