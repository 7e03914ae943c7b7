/*
 * Button handlers that open external pages through Application.OpenURL; the store handler also
 * sets the stored RATE flag before opening the page.
 */
using UnityEngine;

public class csLink : MonoBehaviour {
	public void Homepage(){ Application.OpenURL("http://studio.example/game"); }
	
	public void TwitterBtn(){ Application.OpenURL("https://twitter.com/samplestudio"); }
	
	public void FacebookBtn(){ Application.OpenURL("https://www.facebook.com/samplestudio"); }
	
	public void InstaBtn(){ Application.OpenURL("https://instagram.com/samplestudio"); }
	
	public void NKSeries() { Application.OpenURL("https://play.google.com/store/search?q=noname%20knight&c=apps"); }
	
	public void PlayStore()
	{
		// Writes the flag only while it is still false, so repeated taps skip the write and leave
		// it true.
		if(!csData.Inst.GetBool(csWords.RATE))
		{
			csData.Inst.Set(csWords.RATE, true);
		}
		
		string appLink =  "https://play.google.com/store/apps/details?id=com.example.samplegame";
		Application.OpenURL(appLink);
	}
}
