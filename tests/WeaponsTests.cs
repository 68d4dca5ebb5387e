/*
 * Tests the player's weapons by driving levels 1 and 2 through the Play and Input helpers. GUI
 * buttons switch among the pistol, machinegun and shotgun, and each weapon fires in its own
 * pattern; on level 2 the staff and sword are checked. Shooter and Arena load a level and wait 30
 * frames before looking up the weapon component. Firing is measured by counting the sound lines
 * captured by Play.Output, not by counting bullets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponsTests {
	static FPS Shooter () {
		Play.Level (1);
		Play.Frames (30);
		return Play.Find<FPS> ();
	}

	/// <summary>
	/// Presses and releases at one point before a single frame runs, so the GUI sees one whole
	/// click. In the tests below, x values of 50, 160 and 260 select the pistol, machinegun and
	/// shotgun.
	/// </summary>
	static void Click (float x, float y) {
		Input.SetMouseButton (true, x, y);
		Input.SetMouseButton (false, x, y);
		Play.Frames (1);
	}

	static int Shots (string output, string weapon) {
		// Counts only whole trimmed lines that equal the sound text, giving one per shot. Output
		// with two "sound: Pistol shot" lines returns 2.
		return output.Split ('\n').Count (l => l.Trim () == "sound: " + weapon + " shot");
	}

	[Fact]
	public void GuiButtonsSwitchWeaponsAndLabelsShowHealthAndScores () {
		FPS fps = Shooter ();
		Assert.True (Play.Shows ("Health: 100"));
		Assert.True (Play.Shows ("Scores: 0"));
		Click (160, 50);
		Assert.True (fps.machinegun.enabled && !fps.pistol.enabled && !fps.shotgun.enabled);
		Assert.True (fps.weapons[1].activeSelf && !fps.weapons[0].activeSelf);
		Click (260, 50);
		Assert.True (fps.shotgun.enabled && !fps.machinegun.enabled);
		Assert.True (fps.weapons[2].activeSelf && !fps.weapons[1].activeSelf);
		Click (50, 50);
		Assert.True (fps.pistol.enabled && !fps.shotgun.enabled);
		Assert.True (fps.weapons[0].activeSelf && !fps.weapons[2].activeSelf);
	}

	[Fact]
	public void PistolFiresOneBulletAPressOnceCooledDown () {
		Shooter ();
		string output = Play.Output (() => {
			Input.SetTouch (1, 900, 170);
			Play.Frames (1);
			Assert.Equal (1, Play.Count ("Bullet(Clone)"));
			Assert.InRange (Play.Find<Bullet> ().rigidbody.velocity.z, 29, 30);
			Assert.Equal (1, Play.Count ("Flash(Clone)"));
			Play.Frames (1);
			Assert.Equal (0, Play.Count ("Flash(Clone)"));
			Input.LiftTouch (1);
			Play.Frames (1);
			// This press follows the release by one frame and must make no sound within 20 frames,
			// so the whole block counts one pistol shot.
			Input.SetTouch (1, 900, 170);
			Play.Frames (20);
		});
		Assert.Equal (1, Shots (output, "Pistol"));
	}

	[Fact]
	public void MachinegunFiresWhileHeld () {
		FPS fps = Shooter ();
		Click (160, 50);
		string output = Play.Output (() => {
			Input.SetTouch (1, 900, 170);
			Play.Frames (50);
		});
		// A 50-frame hold must give 8 to 10 machinegun shots and none from the pistol it replaced.
		Assert.InRange (Shots (output, "Machinegun"), 8, 10);
		Assert.Equal (0, Shots (output, "Pistol"));
		// Without a shot point the flash comes at the muzzle too
		fps.machinegun.shotPoint = null;
		output = Play.Output (() => Play.Frames (10));
		Assert.NotEqual (0, Shots (output, "Machinegun"));
	}

	[Fact]
	public void ShotgunFiresItsBulletsAPress () {
		Shooter ();
		Click (260, 50);
		Play.Frames (30);
		string output = Play.Output (() => {
			Input.SetTouch (1, 900, 170);
			Play.Frames (1);
			// A single press gives five flashes in its first frame and five shot sounds in all.
			Assert.Equal (5, Play.Count ("Flash(Clone)"));
			Play.Frames (20);
		});
		Assert.Equal (5, Shots (output, "Shotgun"));
	}

	static Staff Arena () {
		Play.Level (2);
		Play.Frames (30);
		return Play.Find<Staff> ();
	}

	[Fact]
	public void StaffHoldsTheBallUntilReleaseThenItsLifetimeRuns () {
		Input.mousePresent = false;
		Staff staff = Arena ();
		Transform shotPoint = staff.shotPoint;
		Input.SetTouch (1, 900, 170);
		Play.Frames (200);
		MagicBall ball = Play.Find<MagicBall> ();
		Assert.True (ball);
		Assert.Equal (shotPoint, ball.transform.parent);
		Assert.Equal (shotPoint.position, ball.transform.position);
		Input.LiftTouch (1);
		Play.Frames (1);
		Assert.Null (ball.transform.parent);
		Assert.InRange (ball.rigidbody.velocity.z, 9.9f, 10);
		// A press in the cooldown makes no ball, so its release pushes none
		staff.fireDelay = 0.1f;
		Input.SetTouch (1, 900, 170);
		Play.Frames (6);
		Input.LiftTouch (1);
		Play.Frames (1);
		Assert.InRange (ball.rigidbody.velocity.z, 9.9f, 10);
		// Before release, 200 held frames kept the ball at the shot point. After release its
		// lifetime runs, and 150 more frames destroy it.
		Play.Frames (150);
		Assert.False (ball);
	}

	[Fact]
	public void StaffFollowsTheMouseWhenOneIsPresent () {
		Input.mousePresent = true;
		try {
			Arena ();
			Input.SetTouch (1, 900, 170);
			Play.Frames (2);
			Assert.Null (Play.Find<MagicBall> ());
			Input.SetMouseButton (true, 10, 10);
			Play.Frames (1);
			MagicBall ball = Play.Find<MagicBall> ();
			Assert.NotNull (ball.transform.parent);
			Input.SetMouseButton (false, 10, 10);
			Play.Frames (1);
			Assert.Null (ball.transform.parent);
		} finally {
			Input.mousePresent = false;
		}
	}

	[Fact]
	public void SwordHitsOnceASwing () {
		Arena ();
		DestroyableObject dummy = GameObject.FindGameObjectsWithTag ("Untagged").First (o => o.name == "Dummy").GetComponent<DestroyableObject> ();
		Play.Frames (25);
		Input.SetTouch (1, 900, 170);
		Play.Frames (40);
		// Each swing costs the dummy 10 health, taking it to 90 and then to 80.
		Assert.Equal (90, dummy.currentHealth);
		Play.Frames (50);
		Assert.Equal (80, dummy.currentHealth);
		// A swing that hits nothing leaves the resting blade harmless
		Play.Find<Staff> ().enabled = false;
		Input.LiftTouch (1);
		dummy.transform.position = new Vector3 (-20, 1, 3);
		Play.Frames (100);
		Input.SetTouch (1, 900, 170);
		Play.Frames (1);
		Input.LiftTouch (1);
		Play.Frames (100);
		dummy.transform.position = Play.Find<SwordDamage> ().transform.position;
		Play.Frames (5);
		Assert.Equal (80, dummy.currentHealth);
	}
}
