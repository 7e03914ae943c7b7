/*
 * Every five seconds while enabled, checks the player's position and deactivates this floor piece
 * once the player is more than 15.36 units to its right.
 */
using UnityEngine;
using System.Collections;

//바닥은 안외워도된당
public class csFloor : MonoBehaviour {
    //-------------메서드명----------------

    const string checkMethod      = "Check";

    //------------------------------------

	Transform floorTf;
	
	void Awake () {
		floorTf = transform;
	}
	
	void OnEnable () {
		StartCoroutine(checkMethod);
	}

    //플레이어가 지나가면 비활
	IEnumerator Check() {
		while(true) {
			yield return new WaitForSeconds(5.0f);
			if(csGameManager.Inst.playerSc.chTf.position.x - floorTf.position.x > 15.36f) {
				gameObject.SetActive(false); 
			}
		}
	}
}
