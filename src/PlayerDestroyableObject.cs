/*
 * Player health. Death plays a clip and switches the interface to Loose mode without destroying
 * the object.
 */
using UnityEngine;

public class PlayerDestroyableObject : DestroyableObject {
	public float regenDelay;
	public int regeneration;
	
	private float timer;
	
	public override void Kill () {
		if (deathClips.Length > 0) {
			AudioClip dc = deathClips[Random.Range(0, deathClips.Length)];
			if(dc){
				audio.PlayOneShot(dc);
			}
		}
		UserInterface.Instance.Mode = InterfaceMode.Loose;
		SoundPlayer.PlaySound("loose");
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		// Every regenDelay seconds, currentHealth rises by regeneration. The reset frame adds no
		// time, so each cycle runs one frame longer.
		if (timer >= regenDelay) {
			timer = 0;
			currentHealth+=regeneration;
		} else {
			timer += Time.deltaTime;		
		}
	}
}
