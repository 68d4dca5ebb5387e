/*
 * A touch control: registers with TouchController in Awake, keeps the ids of the fingers that
 * TouchController gives it while they lie in ControlRect (GUI coordinates), and is ordered by
 * depth, lower first as GUI.depth, so a full-screen control can lie under the buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class Control : MonoBehaviour {
	public Rect ControlRect;
	public int depth;

	protected List<int> fingers;

	public bool hasTouches {
		get { return fingers.Count > 0; }
	}

	protected virtual void Awake () {
		fingers = new List<int> ();
		TouchController.Instance.AddControl (this);
	}

	protected virtual void Start () {
	}

	protected virtual void Update () {
	}

	public void AddFinger (int fingerId) {
		fingers.Add (fingerId);
	}

	public void RemoveFinger (int fingerId) {
		fingers.Remove (fingerId);
	}

	// The touch of the first finger this control holds
	protected Touch FirstTouch () {
		foreach (Touch touch in Input.touches) {
			if (touch.fingerId == fingers[0]) {
				return touch;
			}
		}
		return new Touch ();
	}

	public class ControlComparer : IComparer<Control> {
		public int Compare (Control a, Control b) {
			return a.depth.CompareTo (b.depth);
		}
	}
}
