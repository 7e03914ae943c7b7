/*
 * Shows a floating hit label. SetColorCode clears the text and sets the colour and prefix for the
 * hit kind, so it must run before SetLabel appends the damage. Each enable tweens the label 75
 * units up over 0.5 s, then deactivates it.
 */
using UnityEngine;

public class csHUD : MonoBehaviour {

	private const string missStr = "miss";
	private const string criStr = "critical ";
	private const string rngStr = "out of range";
	
	private UILabel lbl;
	private Transform tf;
	private GameObject go;
	
	private readonly Color miss = Color.yellow;
	private readonly Color critical = Color.green;
	private readonly Color red = Color.red;
	private readonly Color blue = Color.cyan;
	private readonly LeanTweenType easeType = LeanTweenType.easeOutQuad;
	
	void Awake()
	{
		lbl = GetComponent<UILabel>();
		tf = transform;
		go = gameObject;
	}

	void SetColorCode(int code)
	{
		lbl.text = string.Empty;
		switch(code) {
			case 0: 
				lbl.color = miss;
				lbl.text = missStr;
				break;
			case 1: 
				lbl.color = critical; 
				lbl.text = criStr;
				break;
			case 2: 
				// Code 2 shows red with no prefix, so only the number appears; codes outside 0–3
				// leave the previous colour unchanged.
				lbl.color = red;
				break;
			case 3: 
				lbl.color = blue;
				lbl.text = rngStr;
				break;
		}
	}
	
	void SetLabel(int dmg)
	{
		lbl.text += dmg.ToString();
	}
	
	// attack/skill -> whether the attack/skill damage is shown on screen for 0.5 seconds
	void OnEnable()
	{
		float y = tf.localPosition.y;
		LeanTween.moveLocalY(go, y+75, 0.5f).setEase(easeType).setOnComplete(OnEnd);
	}
	
	void OnEnd()
	{
		gameObject.SetActive(false);
	}
}
