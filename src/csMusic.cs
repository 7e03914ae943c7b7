using UnityEngine;
using System.Collections;

// Background music; lives through scene loads.
public class csMusic : MonoBehaviour {
	public AudioClip[] bgms;

	AudioSource src;
	AudioSource old;	// the music fading out
	float fade;

	static csMusic inst;
	public static csMusic Inst {
		get {
			if(inst == null) {
				inst = FindObjectOfType<csMusic>();
			}
			return inst;
		}
	}

	void Awake() {
		inst = this;
		DontDestroyOnLoad(gameObject);
		src = GetComponent<AudioSource>();
		old = gameObject.AddComponent<AudioSource>();
		Play(0, 1f, true);
	}

	void Play(int id, float volume, bool loop) {
		src.clip = bgms[id];
		src.loop = loop;
		src.volume = volume * csData.Inst.MscVol;
		if(!csData.Inst.isMscMute) {
			src.Play();
		}
	}

	// a scene loaded after the fail's music: the game's music again
	void OnLevelWasLoaded(int level) {
		if(src.clip != bgms[0]) {
			ChangeBgm(1, 0, 1f, true);
		}
	}

	// switch to bgm id, the old one fading out over fade seconds
	public void ChangeBgm(int fade, int id, float volume, bool loop) {
		// The two sources swap. The playing one becomes old and fades out, while the new bgm
		// starts on the other.
		StopCoroutine("FadeOut");
		old.Stop();
		AudioSource tmp = old;
		old = src;
		src = tmp;
		this.fade = fade;
		Play(id, volume, loop);
		StartCoroutine("FadeOut");
	}

	IEnumerator FadeOut() {
		float v = old.volume;
		// Volume falls linearly from v to 0 over fade seconds. With fade 0 the loop is skipped and
		// old stops at once.
		while(old.volume > 0f && fade > 0f) {
			yield return null;
			old.volume -= v * Time.deltaTime / fade;
		}
		old.Stop();
	}

	public void TurnOff() {
		src.Stop();
		old.Stop();
	}

	public void TurnOn() {
		src.Play();
	}
}
