/*
 * Base component with lazily cached Transform and Rigidbody accessors.
 */
using UnityEngine;

public class PhysicalGameObject : MonoBehaviour {
	private Transform tform;
	public Transform Tform{
		get{
			// Unity's bool conversion treats a destroyed or missing component as false, so the
			// cache is refilled then.
			if(!tform){
				tform = transform;
			}
			return tform;
		}
	}
	
	private Rigidbody rbody;
	public Rigidbody Rbody{
		get{
			if(!rbody){
				rbody = rigidbody;
			}
			return rbody;
		}
	}
}
