using UnityEngine;

// Sound effects of a scene's manager object: clip id on its AudioSource.
public class csSoundManager : MonoBehaviour {
	public AudioClip[] clips;

	public void PlaySound(int id, bool loop, float volume) {
		if(csData.Inst.isSFXMute) {
			return;
		}
		AudioSource src = GetComponent<AudioSource>();
		if(loop) {
			src.clip = clips[id];
			src.volume = volume;
			src.loop = true;
			src.Play();
		} else {
			src.PlayOneShot(clips[id], volume);
		}
	}
}
