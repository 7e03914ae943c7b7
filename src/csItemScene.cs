using UnityEngine;

// the item scene "-100": shows the item just got; a tap goes back to the lobby
public class csItemScene : MonoBehaviour {
	public tk2dSprite iconSpr;

	void Start() { iconSpr.SetSprite(csData.Inst.itemString); }

	public void Tap() {
		csData.Inst.sceneName = "lobby";
		Application.LoadLevel("load");
	}
}
