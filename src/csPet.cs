using UnityEngine;

// a pet that runs with the knight
public class csPet : MonoBehaviour {
	public void AniRun() {
		GetComponent<Animator>().SetTrigger("RUN");
	}

	public void AniDeath() {
		GetComponent<Animator>().SetTrigger("DEATH");
	}
}
