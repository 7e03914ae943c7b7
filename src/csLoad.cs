/*
 * Waits 0.1 seconds after Awake, then loads the scene whose name csData holds.
 */
using UnityEngine;

public class csLoad : MonoBehaviour {
	void Awake() { Invoke ("go", .1f); }
	void go(){ Application.LoadLevel(csData.Inst.sceneName); }
}
