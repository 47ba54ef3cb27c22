using UnityEngine;

public class SoundController : MonoBehaviour {

	public AudioClip[] clips;

	// Plays clip number n once
	void SoundPlay(int n){
		audio.PlayOneShot(clips[n]);
	}
}
