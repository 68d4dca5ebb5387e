/*
 * Base health component. Start copies health into currentHealth. TakeDamage subtracts damage, then
 * calls Kill at zero or below and Damage otherwise; subclasses override both.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class DestroyableObject : PhysicalGameObject {
	public int health;
	public int currentHealth;

	public AudioClip[] damageClips;
	public AudioClip[] deathClips;

	protected virtual void Start () {
		currentHealth = health;
	}

	public virtual void TakeDamage( int damage) {
		currentHealth -= damage;
		if (currentHealth <= 0) {
			Kill ();
		} else {
			Damage();
		}
	}

	public virtual void Damage() {
		if(damageClips.Length>0){
			AudioClip dc = damageClips[Random.Range(0, damageClips.Length)];
			if(dc){
				audio.PlayOneShot(dc);
			}
		}
	}

	public virtual void Kill () {
		if (deathClips.Length > 0) {
			AudioClip dc = deathClips[Random.Range(0, deathClips.Length)];
			if(dc){
				// PlayClipAtPoint plays from its own temporary source, so the sound outlives this
				// object being destroyed on the next line.
				AudioSource.PlayClipAtPoint(dc, transform.position);
			}
		}

		Destroy(gameObject);
	}
}
