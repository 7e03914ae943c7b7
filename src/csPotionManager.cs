using UnityEngine;

// a chest opened with a key gives a potion that heals the knight fully
public class csPotionManager : MonoBehaviour {
	public Transform potion;	// potion prefab

	static csPotionManager inst;
	public static csPotionManager Inst {
		get {
			if(inst == null) {
				inst = FindObjectOfType<csPotionManager>();
			}
			return inst;
		}
	}

	public void UseKey(Vector3 pos) {
		Transform t = csObjectPool.Inst.Get(potion, true);
		t.position = pos;
		t.gameObject.SetActive(true);
		csStat s = csGameManager.Inst.playerSc.statSc;
		s.CHP = s.MHP;
		csGameManager.Inst.ACC_HP++;
	}
}
