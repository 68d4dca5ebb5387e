/*
 * Applies a Sword's damage to the DestroyableObject on the root of whatever it touches, on first
 * or continued contact. It then clears sword.canDamage, so no further hits land until that flag is
 * true again.
 */
using UnityEngine;

public class SwordDamage : MonoBehaviour {
	public Sword sword;

	protected virtual void OnCollisionEnter(Collision col){
		if (sword.canDamage) {
			var npc = col.transform.root.GetComponent<DestroyableObject>();
			if( npc ){
				npc.TakeDamage(sword.damage);
				sword.canDamage = false;
			}
		}
	}

	/// <summary>
	/// Stay catches contact that began while canDamage was still false.
	/// </summary>
	protected virtual void OnCollisionStay(Collision col){
		if( sword.canDamage ){
			var npc = col.transform.root.GetComponent<DestroyableObject>();
			if( npc ){
				npc.TakeDamage(sword.damage);
				sword.canDamage = false;
			}
		}
	}
}
