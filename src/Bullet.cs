/*
 * A projectile that destroys itself after liveTime seconds, on entering any trigger, or on any
 * collision. A collision also damages a DestroyableObject found on the hit object's root.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	public float liveTime;
	public int damage;

	float timer;

	// Update is called once per frame
	protected virtual void Update () {
		timer += Time.deltaTime;
		if (timer>liveTime) {
			Destroy(this.gameObject);
		}
	}

	protected virtual void OnCollisionEnter(Collision col){
		if (col.transform.tag == "Finish") {
			Destroy(this.gameObject);
		}
		var npc = col.transform.root.GetComponent<DestroyableObject>();
		if(npc){
			npc.TakeDamage(damage);
		}

		Destroy(this.gameObject);
	}

	private void OnTriggerEnter(Collider other) {
		Destroy(this.gameObject);
	}
}
