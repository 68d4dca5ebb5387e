/*
 * Base of the interface screens: Init at start.
 */
using UnityEngine;

public class ParentInterface : MonoBehaviour {
	protected virtual void Start () {
		Init ();
	}

	public virtual void Init () {
	}
}
