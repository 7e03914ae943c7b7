using UnityEngine;

// the story scenes "0", "1", "2": a tap moves the story on and goes to the battle
public class csStory : MonoBehaviour {
	public void Tap() {
		csData.Inst.Set(csWords.STORY, csData.Inst.GetInt(csWords.STORY) + 1);
		csData.Inst.sceneName = "battle";
		Application.LoadLevel("load");
	}
}
