/*
 * Checks the app license at start; a not-licensed result or a non-genuine build resets the stored
 * slot-add and ad-removal flags to false.
 */
using UnityEngine;

public class csLicense : MonoBehaviour {
	void Start()
	{
		// The handler is attached before the request starts, so the result cannot arrive before
		// anything listens for it.
		AN_LicenseManager.OnLicenseRequestResult += LicenseRequestResult;
		AN_LicenseManager.Instance.StartLicenseRequest (AndroidNativeSettings.Instance.base64EncodedPublicKey);
	}
	
	void LicenseRequestResult(AN_LicenseRequestResult result)
	{
		if(result == AN_LicenseRequestResult.RESULT_NOT_LICENSED || !Application.genuine){
			csData.Inst.Set(csWords.SKILL_SLOT_ADD, false);
			csData.Inst.Set(csWords.NECK_SLOT_ADD, false);
			csData.Inst.Set(csWords.RING_SLOT_ADD, false);
			csData.Inst.Set(csWords.AD_BANNER_REMOVED, false);
			csData.Inst.Set(csWords.AD_POPUP_REMOVED, false);
		}
	}
}
