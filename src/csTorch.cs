using UnityEngine;

// on objects tagged Torch: a tap lights or puts out the flame
public class csTorch : MonoBehaviour {
	public GameObject flame;	// child shown when lit
	public bool second;	// counts csGameManager.secondTorch, else firstTorch

	void Torch() {
		flame.SetActive(!flame.activeSelf);
		if(second) { csGameManager.Inst.secondTorch++; }
		else { csGameManager.Inst.firstTorch++; }
	}
}
