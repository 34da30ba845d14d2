using UnityEngine;

/// <summary>
/// One sound effect, played from the AudioSource beside it at the sound volume of Options.
/// </summary>
public class SoundItem : MonoBehaviour {
	
	public void PlaySound() {
		float vol = Options.GetInstance().GetSoundVol();
		AudioSource audioSource = GetComponent<AudioSource>();
		if(vol > 0.0f && audioSource != null) {
			audioSource.volume = vol;
			audioSource.Play();
		}
	}
}
