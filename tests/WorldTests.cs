/*
 * Tests the world objects around the weapons: bullets, destroyable objects and their health bars,
 * the player, bots, a turret, the gem collector, a kill zone and the level-2 scenery. Most tests
 * build a small scene inside Play.Build, using Shoot and Destroyable, so every field is set before
 * the first frame. The other tests load a level and observe it. Sounds are read from text captured
 * by Play.Output. Destruction is checked through Unity's bool conversion, which is false once an
 * object is destroyed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests {
	/// <summary>
	/// Makes a small box moving at 10 along z without gravity, dealing 25 damage and with a
	/// liveTime of 1.
	/// </summary>
	static Bullet Shoot (Vector3 from) {
		GameObject go = Levels.Box ("Bullet", from, Vector3.one * 0.2f);
		go.AddComponent<Rigidbody> ().useGravity = false;
		go.rigidbody.velocity = new Vector3 (0, 0, 10);
		Bullet bullet = go.AddComponent<Bullet> ();
		bullet.damage = 25;
		bullet.liveTime = 1;
		return bullet;
	}

	/// <summary>
	/// Gives each destroyable 100 health plus one hurt clip and one dead clip. Their names appear
	/// as "sound: hurt" and "sound: dead" in captured output.
	/// </summary>
	static T Destroyable<T> (string name, Vector3 position) where T : DestroyableObject {
		T d = new GameObject (name).AddComponent<T> ();
		d.transform.position = position;
		d.health = 100;
		d.damageClips = new AudioClip[] { new AudioClip { name = "hurt" } };
		d.deathClips = new AudioClip[] { new AudioClip { name = "dead" } };
		return d;
	}

	[Fact]
	public void BulletDamagesTheRootOfWhatItHitsAndDies () {
		Bullet bullet = null;
		DestroyableObject target = null;
		Play.Build (() => {
			target = Destroyable<DestroyableObject> ("Target", Vector3.zero);
			// The collider that is hit belongs to a child box, yet the damage lands on the
			// parent's DestroyableObject: 100 - 25 = 75.
			Levels.Box ("Body", new Vector3 (0, 0, 3), Vector3.one).transform.parent = target.transform;
			bullet = Shoot (Vector3.zero);
		});
		string output = Play.Output (() => Play.Frames (30));
		Assert.Equal (75, target.currentHealth);
		Assert.Contains ("sound: hurt", output);
		Assert.False (bullet);
	}

	[Fact]
	public void BulletDiesOnFinishOnTriggersAndAfterItsLiveTime () {
		Bullet toFinish = null, toTrigger = null, astray = null;
		Play.Build (() => {
			// Three bullets end three ways: one hits a Finish-tagged wall, one enters a trigger,
			// and one at x 10 meets nothing. The last must survive 30 frames but not 55.
			Levels.Box ("Wall", new Vector3 (0, 0, 3), Vector3.one).tag = "Finish";
			Levels.Box ("Zone", new Vector3 (5, 0, 3), Vector3.one).GetComponent<BoxCollider> ().isTrigger = true;
			toFinish = Shoot (Vector3.zero);
			toTrigger = Shoot (new Vector3 (5, 0, 0));
			astray = Shoot (new Vector3 (10, 0, 0));
		});
		Play.Frames (30);
		Assert.False (toFinish);
		Assert.False (toTrigger);
		Assert.True (astray);
		Play.Frames (25);
		Assert.False (astray);
	}

	[Fact]
	public void HealthBarFacesTheCameraAndShowsHealthUntilDeath () {
		HealthBarDO d = null;
		Play.Build (() => {
			Levels.Camera (new Vector3 (0, 0, -10));
			d = Destroyable<HealthBarDO> ("Crate", new Vector3 (0, 1, 0));
			d.healthBar = new GameObject ("Bar").transform;
			d.HBGreen = new GameObject ("Green").transform;
			d.HBRed = new GameObject ("Red").transform;
		});
		Play.Frames (1);
		Assert.True (d.healthBar.forward == new Vector3 (0, 0, -1));
		Assert.Contains ("sound: hurt", Play.Output (() => d.TakeDamage (30)));
		// 30 damage out of 100 scales the green part to 0.7 and the red part to 0.3 on z. The next
		// 70 damage reaches zero and destroys the object after one frame.
		Assert.Equal (0.7f, d.HBGreen.localScale.z, 3);
		Assert.Equal (0.3f, d.HBRed.localScale.z, 3);
		Assert.Contains ("sound: dead", Play.Output (() => {
			d.TakeDamage (70);
			Play.Frames (1);
		}));
		Assert.False (d);
	}

	[Fact]
	public void PlayerRegeneratesAndItsDeathLoosesTheGame () {
		Play.Level (1);
		Play.Frames (1);
		PlayerDestroyableObject player = Play.Find<PlayerDestroyableObject> ();
		player.currentHealth = 50;
		// Over 52 frames, regeneration must add exactly one point of health, from 50 to 51.
		Play.Frames (52);
		Assert.Equal (51, player.currentHealth);
		string output = Play.Output (() => {
			player.TakeDamage (100);
			Play.Frames (1);
		});
		Assert.Contains ("sound: loose", output);
		Assert.Equal (InterfaceMode.Loose, UserInterface.Instance.Mode);
		Assert.True (Play.Shows ("You lose!"));
		Assert.False (Play.Shows ("crosshair"));
		Assert.True (player);
	}

	[Fact]
	public void BotWalksToItsTargetHitsItAndItsDeathCounts () {
		Bot bot = null;
		DestroyableObject target = null;
		Play.Build (() => {
			new GameObject ("ShooterController").AddComponent<ShooterController> ();
			Levels.Camera (new Vector3 (0, 0, -10));
			target = Destroyable<DestroyableObject> ("Target", new Vector3 (0, 1, 0));
			bot = Destroyable<Bot> ("Bot", new Vector3 (0, 1, 8));
			bot.gameObject.AddComponent<CharacterController> ();
			bot.target = target.transform;
			bot.speed = 2;
			bot.attackDelay = 1;
			bot.attackDistance = 6;
			bot.damage = 10;
			bot.healthBar = bot.HBGreen = bot.HBRed = new GameObject ("Bar").transform;
		});
		// The bot starts 8 from the target with attackDistance 6 and speed 2. By frame 75 it must
		// stand near z 5 facing -z and have struck once for 10. With attackDelay 1 it must strike
		// again by frame 125.
		Play.Frames (75);
		Assert.InRange (bot.transform.position.z, 4.9f, 5.01f);
		Assert.True (bot.transform.forward == new Vector3 (0, 0, -1));
		Assert.Equal (90, target.currentHealth);
		Play.Frames (50);
		Assert.Equal (80, target.currentHealth);
		bot.Kill ();
		Play.Frames (1);
		Assert.Equal (1, ShooterController.Instance.killedEnemy);
	}

	[Fact]
	public void BotJumpsAtWhatIsAhead () {
		Bot bot = null;
		Play.Build (() => {
			new GameObject ("ShooterController").AddComponent<ShooterController> ();
			Levels.Camera (new Vector3 (0, 0, -10));
			// A crate at z 6.5 blocks the bot's way toward a target at the origin. Over 60 frames
			// the output must contain "Ray", and with jumpSpeed 2 the bot's highest y must be 3.
			Levels.Box ("Crate", new Vector3 (0, 1, 6.5f), Vector3.one);
			bot = Destroyable<Bot> ("Bot", new Vector3 (0, 1, 8));
			bot.gameObject.AddComponent<CharacterController> ();
			bot.target = new GameObject ("Target").transform;
			bot.jumpSpeed = 2;
			bot.healthBar = bot.HBGreen = bot.HBRed = new GameObject ("Bar").transform;
		});
		float top = 0;
		string output = Play.Output (() => {
			for (int i = 0; i < 60; i++) {
				Play.Frames (1);
				top = System.Math.Max (top, bot.transform.position.y);
			}
		});
		Assert.Contains ("Ray", output);
		Assert.Equal (3, top, 3);
	}

	[Fact]
	public void KilledWavesWinOnceAndCountAsScores () {
		Play.Level (1);
		string output = Play.Output (() => {
			// All bots present are killed on every one of 600 frames, so each wave dies as it
			// spawns. The game must reach Win with exactly one win sound and a score equal to the
			// 4 to 7 kills.
			for (int i = 0; i < 600; i++) {
				foreach (Bot bot in Play.All<Bot> ()) bot.Kill ();
				Play.Frames (1);
			}
		});
		Assert.Equal (InterfaceMode.Win, UserInterface.Instance.Mode);
		Assert.Single (output.Split ('\n'), l => l.Trim () == "sound: win");
		Assert.InRange (ShooterController.Instance.killedEnemy, 4, 7);
		Assert.True (Play.Shows ("Scores: " + ShooterController.Instance.killedEnemy));
		Assert.True (Play.Shows ("You win!"));
	}

	[Fact]
	public void TurretFiresForwardEveryFireDelay () {
		Play.Build (() => {
			GameObject bullet = Levels.Box ("Bullet", Vector3.zero, Vector3.one * 0.2f);
			bullet.AddComponent<Rigidbody> ().useGravity = false;
			bullet.AddComponent<Bullet> ().liveTime = 5;
			Engine.Prefab (bullet);
			BotMachinegun gun = new GameObject ("Turret").AddComponent<BotMachinegun> ();
			// Rotated 90 degrees about y, the turret's forward is +x, so the bullet flies at about
			// fireForce 20 along x. With fireDelay 0.5 there is one bullet after 26 frames and two
			// after 51.
			gun.transform.rotation = Quaternion.Euler (0, 90, 0);
			gun.bulletPrefab = bullet;
			gun.fireForce = 20;
			gun.fireDelay = 0.5f;
		});
		Play.Frames (26);
		Assert.InRange (Play.All<Bullet> ().Single ().rigidbody.velocity.x, 19.9f, 20);
		Play.Frames (25);
		Assert.Equal (2, Play.All<Bullet> ().Length);
	}

	[Fact]
	public void CollectionerCountsTheFallenGemsThenWins () {
		Play.Level (2);
		Play.Frames (1);
		// Level 2 starts at 0 of 3 gems. The first gem is counted by frame 45 along with one
		// explosion. By frame 105 the game is won and no explosion remains.
		Assert.True (Play.Shows ("0/3"));
		Play.Frames (44);
		Assert.True (Play.Shows ("1/3"));
		Assert.Equal (1, Play.Count ("Explosion(Clone)"));
		Play.Frames (60);
		Assert.Equal (InterfaceMode.Win, UserInterface.Instance.Mode);
		Assert.True (Play.Shows ("You win!"));
		Assert.Equal (0, Play.Count ("Explosion(Clone)"));
	}

	[Fact]
	public void CollectionerWithNothingToCollectWinsAtOnce () {
		Play.Build (() => {
			new GameObject ("UserInterface").AddComponent<UserInterface> ();
			// With no Collectable-tagged objects in the scene, the collector wins on the first
			// frame.
			new GameObject ("Basket").AddComponent<Collectioner> ().ObjectTag = "Collectable";
		});
		Play.Frames (1);
		Assert.Equal (InterfaceMode.Win, UserInterface.Instance.Mode);
	}

	[Fact]
	public void KillZoneKillsDestroyablesAndDestroysOtherRoots () {
		DestroyableObject npc = null;
		GameObject crate = null;
		Play.Build (() => {
			// The npc, which has a CharacterController, dies through its death path and plays the
			// dead sound. The crate, whose only collider is a child Rigidbody box, is destroyed
			// from its root.
			GameObject zone = Levels.Box ("Zone", Vector3.zero, Vector3.one * 10);
			zone.GetComponent<BoxCollider> ().isTrigger = true;
			zone.AddComponent<DestroyOut> ();
			npc = Destroyable<DestroyableObject> ("Npc", Vector3.zero);
			npc.gameObject.AddComponent<CharacterController> ();
			crate = new GameObject ("Crate");
			Levels.Box ("Part", Vector3.zero, Vector3.one).AddComponent<Rigidbody> ().transform.parent = crate.transform;
		});
		Assert.Contains ("sound: dead", Play.Output (() => Play.Frames (1)));
		Assert.False (npc);
		Assert.False (crate);
	}

	[Fact]
	public void LifetimeDestroyerEndsItsObject () {
		LifetimeDestroyer d = null;
		Play.Build (() => d = new GameObject ("Smoke").AddComponent<LifetimeDestroyer> ());
		// A LifeTime of 0.1 outlasts 5 frames but not 7.
		d.LifeTime = 0.1f;
		Play.Frames (5);
		Assert.True (d);
		Play.Frames (2);
		Assert.False (d);
	}

	[Fact]
	public void GemsSpinTheOrbiterCirclesAndTheWaterScrolls () {
		Play.Level (2);
		Play.Frames (10);
		// After 10 frames the gem is turned 18 degrees about y and sits at x -1, and the water's
		// texture offset is 0.1. After 100 frames the orbiter is at (0, 4, -5).
		Transform gem = Engine.objects.First (o => o.name == "Gem 1").transform;
		Assert.Equal (18, gem.eulerAngles.y, 2);
		Assert.Equal (-1, gem.position.x, 3);
		Assert.Equal (0.1f, Play.Find<WaterSimpleScript> ().renderer.material.mainTextureOffset.x, 3);
		Play.Frames (90);
		Assert.True (Play.Find<RotateAroundScript> ().transform.position == new Vector3 (0, 4, -5));
	}

	[Fact]
	public void SplineArchesToTheMovingTargetAndShowsItsSpheres () {
		Play.Level (2);
		Play.Frames (1);
		SplineMove spline = Play.Find<SplineMove> ();
		Vector3 a = spline.start.position, c = spline.target.position;
		// The curve runs from start to target, and its midpoint is more than 1 above the average
		// of the end heights, so it arches.
		Assert.True (spline.curve.GetPoint (0) == a && spline.curve.GetPoint (1) == c);
		Assert.True (spline.curve.GetPoint (0.5f).y > (a.y + c.y) / 2 + 1);
		Transform[] spheres = Engine.objects.Where (o => o.name == "Sphere(Clone)").Select (o => o.transform).ToArray ();
		// The sixth of the ten spheres sits at the curve's point t 0.5. HidePreview moves every
		// sphere to y -9999.
		Assert.Equal (10, spheres.Length);
		Assert.True (spheres[5].position == spline.curve.GetPoint (0.5f));
		spline.HidePreview ();
		Assert.All (spheres, s => Assert.Equal (-9999, s.position.y));
		// Shown again while the target stands still
		Play.Find<RotateAroundScript> ().enabled = false;
		spline.ShowPreview ();
		// With the orbiter disabled, the curve's end must still equal the target's position after
		// a frame.
		Play.Frames (1);
		Assert.True (spheres[5].position == spline.curve.GetPoint (0.5f));
		Assert.True (spline.curve.GetPoint (1) == spline.target.position);
	}
}
