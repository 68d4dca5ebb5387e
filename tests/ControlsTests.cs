/*
 * Loads level 1 through the Play helpers, feeds made-up touches and keys through Input, and checks
 * the touch controls and the FPS player they drive. Each test starts with Player, which runs one
 * frame before any touch is set. Every touch set or lifted is followed by Play.Frames before the
 * next assert.
 */
using UnityEngine;
using Xunit;

public class ControlsTests {
	static Transform Player () {
		Play.Level (1);
		Play.Frames (1);
		return Play.Find<FPS> ().transform;
	}

	/// <summary>
	/// Finger 5 is held, moved by (dx, dy) and lifted over three frames, so DeltaView sees a move
	/// only in the middle frame; the first test shows (500, 400) reaching the full-screen view.
	/// </summary>
	static void Drag (float dx, float dy) {
		Input.SetTouch (5, 500, 400);
		Play.Frames (1);
		Input.SetTouch (5, 500 + dx, 400 + dy);
		Play.Frames (1);
		Input.LiftTouch (5);
		Play.Frames (1);
	}

	[Fact]
	public void TouchGoesToTheFirstControlByDepthThatHoldsIt () {
		SmartButton jump = Player ().GetComponent<SmartButton> ();
		DeltaView view = Play.Find<DeltaView> ();
		// This point lies in both the jump button and the full-screen DeltaView; only the control
		// that comes first by depth gets the finger.
		Input.SetTouch (1, 737, 120);
		Play.Frames (1);
		Assert.True (jump.hasTouches);
		Assert.False (view.hasTouches);
		Input.SetTouch (2, 500, 400);
		Input.LiftTouch (1);
		Play.Frames (1);
		Assert.False (jump.hasTouches);
		Assert.True (view.hasTouches);
	}

	[Fact]
	public void FireButtonLiesBottomRightAndGoesDownStayUpNone () {
		Player ();
		FireButton fire = Play.Find<FireButton> ();
		Assert.Equal (819.2f, fire.ControlRect.x, 2);
		Assert.Equal (522.24f, fire.ControlRect.y, 2);
		Input.SetTouch (1, 900, 170);
		Play.Frames (1);
		Assert.Equal (SmartButton.ButtonState.Down, fire.buttonState);
		Play.Frames (1);
		Assert.Equal (SmartButton.ButtonState.Stay, fire.buttonState);
		Input.LiftTouch (1);
		Play.Frames (1);
		Assert.Equal (SmartButton.ButtonState.Up, fire.buttonState);
		Play.Frames (1);
		Assert.Equal (SmartButton.ButtonState.None, fire.buttonState);
	}

	[Fact]
	public void DragTurnsThePlayerAndTheJoystickWalksItWhereItFaces () {
		Transform player = Player ();
		Drag (90, 0);
		Assert.Equal (90, player.eulerAngles.y, 2);
		Input.SetTouch (1, 192, 300);
		Play.Frames (50);
		Assert.InRange (player.position.x, 3, 4);
		// After the 90° turn the joystick's forward moves the player along x, so z stays 0.
		Assert.Equal (0, player.position.z, 2);
		Assert.Equal (1, player.position.y, 3);
		Input.LiftTouch (1);
		Play.Frames (2);
		Assert.Equal (Vector2.zero, Play.Find<JoystickControl> ().joyPosition);
	}

	[Fact]
	public void JumpButtonAndSpaceJumpFromTheGround () {
		Transform player = Player ();
		Input.SetTouch (1, 737, 120);
		Play.Frames (4);
		Assert.True (player.position.y > 1.05f);
		Input.LiftTouch (1);
		Play.Frames (100);
		Assert.Equal (1, player.position.y, 3);
		Input.PressKey (KeyCode.Space);
		Play.Frames (3);
		Assert.True (player.position.y > 1.05f);
	}

	[Fact]
	public void VerticalDragPitchesTheCameraWithoutRollAndStopsAt85 () {
		Player ();
		Transform cam = Play.Find<FPS> ().cameraTform;
		Drag (90, 0);
		Drag (0, 30);
		// An upward drag of 30 gives DeltaView a delta.y of -30, a pitch of -30 that reads back as
		// 330.
		Assert.Equal (330, cam.localEulerAngles.x, 2);
		Assert.Equal (0, cam.eulerAngles.z, 2);
		// Thirty drags of 3 would take the pitch from -30 to -120; the assert expects it held at
		// -85, read as 275.
		for (int i = 0; i < 30; i++) Drag (0, 3);
		Assert.Equal (275, cam.localEulerAngles.x, 2);
	}
}
