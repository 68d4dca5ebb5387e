/*
 * A joystick bottom left: joyPosition is its finger's offset from the rect's centre, x right and
 * y forward, at most 1 long, and zero when untouched.
 */
using UnityEngine;

public class JoystickControl : Control {
	public Vector2 joyPosition;

	protected override void Start () {
		float sy = Interface.FullScreen.height;
		float size = Interface.defaultButtonSizeX * 3;
		ControlRect = new Rect (Interface.defaultButtonSizeX / 2, sy - size - Interface.defaultButtonSizeY / 2, size, size);
	}

	protected override void Update () {
		base.Update ();
		joyPosition = Vector2.zero;
		if (hasTouches) {
			Touch touch = FirstTouch ();
			// Touches count y up from the bottom, the rect down from the top
			Vector2 offset = new Vector2 (touch.position.x - ControlRect.center.x, Screen.height - touch.position.y - ControlRect.center.y);
			joyPosition = new Vector2 (offset.x, -offset.y) / (ControlRect.width / 2);
			if (joyPosition.magnitude > 1) {
				joyPosition = joyPosition / joyPosition.magnitude;
			}
		}
	}
}
