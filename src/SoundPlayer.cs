/*
 * Plays the named sounds of Resources/Sounds through one AudioSource; a missing one is logged.
 */
using UnityEngine;

public static class SoundPlayer {
	private static AudioSource source;

	public static void PlaySound (string name) {
		AudioClip clip = Resources.Load ("Sounds/" + name) as AudioClip;
		if (clip == null) {
			Debug.LogError ("Sound not found: " + name);
			return;
		}
		if (!source) {
			source = new GameObject ("SoundPlayer").AddComponent<AudioSource> ();
		}
		source.PlayOneShot (clip);
	}
}
