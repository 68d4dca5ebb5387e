/*
 * Looks around by dragging: delta is its finger's move this frame, x turning right and y pitching
 * the camera, an upward drag looking up; zero when no finger moves. It covers the whole screen.
 */
using UnityEngine;

public class DeltaView : Control {
	public Vector2 delta;

	protected override void Start () {
		ControlRect = Interface.FullScreen;
	}

	protected override void Update () {
		base.Update ();
		delta = Vector2.zero;
		if (hasTouches) {
			Vector2 move = FirstTouch ().deltaPosition;
			delta = new Vector2 (move.x, -move.y);
		}
	}
}
