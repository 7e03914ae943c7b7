/*
 * Builds a plus button for the app's store page once in Awake, anchored upper centre, and sets
 * Inst there so Start callers find it; ShowBtn and HideBtn act only when IsShowed differs.
 */
using UnityEngine;

public class csGooglePlusButton : MonoBehaviour {
	
	private static csGooglePlusButton inst;
	public static csGooglePlusButton Inst
	{
		get
		{
			return inst;
		}
	}
	
	AN_PlusButton PlusButton;
	
	void Awake()
	{
		inst = this;
		
		string link = "https://market.android.com/details?id=com.bririfen.nnmfghtr3";
		PlusButton = new AN_PlusButton(link, AN_PlusBtnSize.SIZE_STANDARD, AN_PlusBtnAnnotation.ANNOTATION_BUBBLE);
	    PlusButton.SetGravity(TextAnchor.UpperCenter);
	}
	
	public void ShowBtn()
	{
		if(! PlusButton.IsShowed) {
			PlusButton.Show();
		}
	}
	
	public void HideBtn()
	{		
		if(PlusButton.IsShowed) {	
			PlusButton.Hide();
		}
	}
}
