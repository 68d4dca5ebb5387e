/*
 * A button with a state a frame: Down in the frame a finger first holds it, Stay while it is held,
 * Up in the frame the last finger leaves, None otherwise.
 */
using UnityEngine;

public class SmartButton : Control {
	public enum ButtonState { None, Down, Stay, Up }

	public ButtonState buttonState;

	protected override void Update () {
		base.Update ();
		bool wasHeld = buttonState == ButtonState.Down || buttonState == ButtonState.Stay;
		if (hasTouches) {
			buttonState = wasHeld ? ButtonState.Stay : ButtonState.Down;
		} else {
			buttonState = wasHeld ? ButtonState.Up : ButtonState.None;
		}
	}
}
