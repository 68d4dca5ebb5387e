/*
 * The three levels, built in code as the editor would set them up: build index 0 the menu sample,
 * 1 the shooter, 2 the arena.
 */
using UnityEngine;

public static class Levels {
	/// <summary>
	/// Fills Engine.levels so that Application.LoadLevel can find a builder for indices 0 to 2.
	/// Program.Main calls this before loading any level. Without it, LoadLevel logs an error and
	/// builds nothing.
	/// </summary>
	public static void Register () {
		Engine.levels[0] = MenuSample;
		Engine.levels[1] = Shooter;
		Engine.levels[2] = Arena;
	}

	/// <summary>
	/// The parent is set first and the world position after it. So the given position is always in
	/// world space, never an offset from the parent.
	/// </summary>
	static GameObject Make (string name, Vector3 position, Transform parent = null) {
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	/// <summary>
	/// The "MainCamera" tag is what Camera.main searches for, so the level needs exactly this tag
	/// on its camera.
	/// </summary>
	public static GameObject Camera (Vector3 position, Transform parent = null) {
		GameObject go = Make ("Main Camera", position, parent);
		go.tag = "MainCamera";
		go.AddComponent<Camera> ();
		go.AddComponent<AudioSource> ();
		return go;
	}

	/// <summary>
	/// The collider's size is set in the collider's own space, and the position is in world space
	/// as in Make.
	/// </summary>
	public static GameObject Box (string name, Vector3 position, Vector3 size, Transform parent = null) {
		GameObject go = Make (name, position, parent);
		go.AddComponent<BoxCollider> ().size = size;
		return go;
	}

	/// <summary>
	/// Engine.Prefab keeps the object out of the running level, while its clones are live.
	/// Returning the same object lets the call wrap a builder expression.
	/// </summary>
	static GameObject Prefab (GameObject go) {
		Engine.Prefab (go);
		return go;
	}

	/// <summary>
	/// The collider is a trigger, so bodies pass into the zone instead of hitting it. Each zone is
	/// a root object and is never a prefab.
	/// </summary>
	static void KillZone (Vector3 position, Vector3 size) {
		GameObject zone = Box ("Kill Zone", position, size);
		zone.GetComponent<BoxCollider> ().isTrigger = true;
		zone.AddComponent<DestroyOut> ();
	}

	// The three guns have the same fields
	static T Gun<T> (GameObject cam, SmartButton fire, GameObject bullet, GameObject flash, Transform shotPoint, float fireDelay, float fireSpread) where T : MonoBehaviour {
		// dynamic is needed because T is only known to be a MonoBehaviour. Each field name is
		// resolved at run time, and a type that lacks one throws at that assignment.
		dynamic gun = cam.AddComponent<T> ();
		gun.fireButton = fire;
		gun.bulletPrefab = bullet;
		gun.shotFlash = true;
		gun.flash = flash;
		gun.shotPoint = shotPoint;
		// All three player guns share this force; only delay and spread differ per gun.
		gun.fireForce = 30;
		gun.fireDelay = fireDelay;
		gun.fireSpread = fireSpread;
		// The clip is made in code and not loaded from Resources. For Pistol, its name is "Pistol
		// shot", which is what the host's speaker prints.
		gun.shotClips = new AudioClip[] { new AudioClip { name = typeof (T).Name + " shot" } };
		// The dynamic value is the component that was just added, so this cast back to T succeeds.
		return (T)gun;
	}

	public static void MenuSample () {
		// The menu level has its own camera; the shooter level instead makes its camera as the
		// player's child.
		Camera (new Vector3 (0, 1, -10));
		new GameObject ("TouchController").AddComponent<TouchController> ();
		new GameObject ("Menu").AddComponent<InterfaceChildExample> ();
		new GameObject ("Control").AddComponent<ControlExample> ();
		new GameObject ("FadeIn").AddComponent<FadeIn> ();
	}

	public static void Shooter () {
		new GameObject ("TouchController").AddComponent<TouchController> ();
		ShooterController sc = new GameObject ("ShooterController").AddComponent<ShooterController> ();
		sc.maxExistngEnemy = 3;
		sc.maxCountOfEnemy = 4;
		UserInterface ui = new GameObject ("UserInterface").AddComponent<UserInterface> ();
		new GameObject ("FadeIn").AddComponent<FadeIn> ();
		pricel crosshair = new GameObject ("Crosshair").AddComponent<pricel> ();
		crosshair.crosshairTexture = Interface.GetTexture ("crosshair");
		crosshair.UserInt = ui;
		// One fire button is shared by the pistol, machine gun and shotgun.
		FireButton fire = new GameObject ("Fire Button").AddComponent<FireButton> ();

		// Prefabs
		GameObject bullet = Prefab (Box ("Bullet", Vector3.zero, new Vector3 (0.2f, 0.2f, 0.2f)));
		// With no gravity, the bullet flies straight for its two-second liveTime.
		bullet.AddComponent<Rigidbody> ().useGravity = false;
		Bullet b = bullet.AddComponent<Bullet> ();
		b.liveTime = 2;
		b.damage = 25;
		GameObject flash = Prefab (new GameObject ("Flash"));
		GameObject botPrefab = Prefab (new GameObject ("Bot"));
		botPrefab.AddComponent<CharacterController> ();
		Bot bot = botPrefab.AddComponent<Bot> ();
		bot.health = 50;
		bot.speed = 2;
		bot.attackDelay = 1;
		bot.attackDistance = 6;
		bot.jumpSpeed = 2;
		bot.damage = 10;
		// The bot prefab stays at the origin, so these world positions equal offsets from the bot.
		// Engine.Clone copies local positions, and it redirects healthBar, HBGreen and HBRed to
		// each clone's own parts.
		bot.healthBar = Make ("Health Bar", new Vector3 (0, 1.5f, 0), botPrefab.transform).transform;
		bot.HBGreen = Make ("HB Green", new Vector3 (0, 1.5f, 0), bot.healthBar).transform;
		bot.HBRed = Make ("HB Red", new Vector3 (-5, 1.5f, 0), bot.healthBar).transform;
		bot.HBRed.localScale = new Vector3 (1, 1, 0);

		// The player, its camera, weapons and controls
		GameObject player = Make ("Player", new Vector3 (0, 1, 0));
		player.AddComponent<CharacterController> ();
		PlayerDestroyableObject pdo = player.AddComponent<PlayerDestroyableObject> ();
		pdo.health = 100;
		pdo.regenDelay = 1;
		pdo.regeneration = 1;
		player.AddComponent<JoystickControl> ();
		// Depth 1 sorts this full-screen look control after the controls left at depth 0 in
		// Control's ordering.
		player.AddComponent<DeltaView> ().depth = 1;
		player.AddComponent<SmartButton> ();
		// The camera sits at world height 1.6 inside the player at height 1, so it moves with the
		// player.
		GameObject cam = Camera (new Vector3 (0, 1.6f, 0), player.transform);
		Transform shotPoint = Make ("Shot Point", new Vector3 (0.3f, 1.4f, 1.2f), cam.transform).transform;
		FPS fps = player.AddComponent<FPS> ();
		fps.movementSpeed = 5;
		fps.jumpSpeed = 15;
		fps.cameraTform = cam.transform;
		// The array holds one model per gun, in the order of the names below, all parented to the
		// camera.
		fps.weapons = new GameObject[3];
		string[] names = { "pistol", "machinegun", "shotgun" };
		for (int i = 0; i < 3; i++) {
			fps.weapons[i] = Make (names[i] + " model", shotPoint.position, cam.transform);
			// All three models start hidden.
			fps.weapons[i].SetActive (false);
		}
		fps.pistolTexture = Interface.GetTexture ("pistol");
		fps.machinegunTexture = Interface.GetTexture ("machinegun");
		fps.shotgunTexture = Interface.GetTexture ("shotgun");

		// Gun sets enabled on none of them, so the pistol stays enabled and is the only gun that
		// fires at start.
		fps.pistol = Gun<Pistol> (cam, fire, bullet, flash, shotPoint, 0.3f, 1);
		fps.machinegun = Gun<Machinegun> (cam, fire, bullet, flash, shotPoint, 0.1f, 2);
		fps.machinegun.enabled = false;
		fps.shotgun = Gun<Shotgun> (cam, fire, bullet, flash, shotPoint, 0.6f, 3);
		fps.shotgun.enabled = false;
		// This is set after Gun because bulletsPerShot is a Shotgun field and not one of the
		// shared ones.
		fps.shotgun.bulletsPerShot = 5;

		// The bots come from the far side, past a wall and a turret
		Spawner spawner = Make ("Spawner", new Vector3 (0, 1, 20)).AddComponent<Spawner> ();
		spawner.botPrefab = botPrefab;
		spawner.botTarget = player.transform;
		spawner.spawnCount = 2;
		spawner.spawnSpread = 3;
		spawner.spawnTime = 5;
		// The wall is tagged "Finish". It spans x 3 to 7 at z 10, between the player and the
		// spawner.
		Box ("Wall", new Vector3 (5, 1, 10), new Vector3 (4, 2, 0.5f)).tag = "Finish";
		GameObject turret = Make ("Turret", new Vector3 (-8, 1, 15));
		// A turn of 90 degrees about y points the turret's forward along +x.
		turret.transform.rotation = Quaternion.Euler (0, 90, 0);
		turret.AddComponent<AudioSource> ();
		BotMachinegun gun = turret.AddComponent<BotMachinegun> ();
		gun.bulletPrefab = bullet;
		// At (-7, 1, 15), the shot point is one unit along +x from the turret at (-8, 1, 15),
		// which puts it in front of the turned turret.
		gun.shotPoint = Make ("Turret Shot Point", new Vector3 (-7, 1, 15), turret.transform).transform;
		gun.fireForce = 20;
		gun.fireDelay = 1;
		// The zone lies past the spawner at z 40. It is 80 wide and 20 high, so it catches
		// whatever flies on past the level.
		KillZone (new Vector3 (0, 1, 40), new Vector3 (80, 20, 2));
	}

	public static void Arena () {
		Camera (new Vector3 (0, 3, -10));
		new GameObject ("TouchController").AddComponent<TouchController> ();
		new GameObject ("UserInterface").AddComponent<UserInterface> ();
		new GameObject ("FadeIn").AddComponent<FadeIn> ();
		FireButton fire = new GameObject ("Fire Button").AddComponent<FireButton> ();

		// Three gems fall, spinning, into the basket
		GameObject explosion = Prefab (new GameObject ("Explosion"));
		explosion.AddComponent<LifetimeDestroyer> ().LifeTime = 0.5f;
		// The 4 by 1 by 4 box is centred at y 0.5, so it spans y 0 to 1 under the falling gems.
		Collectioner basket = Box ("Basket", new Vector3 (0, 0.5f, 0), new Vector3 (4, 1, 4)).AddComponent<Collectioner> ();
		basket.Explosion = explosion;
		// This must match the tag given to each gem below.
		basket.ObjectTag = "Collectable";
		basket.ShowInfo = true;
		for (int i = 0; i < 3; i++) {
			// For i from 0 to 2, the gems start at (-1, 4, 0), (0, 6, 0) and (1, 8, 0): spread
			// over the basket and staggered in height so they land one after another.
			GameObject gem = Box ("Gem " + (i + 1), new Vector3 (i - 1, 4 + i * 2, 0), new Vector3 (0.5f, 0.5f, 0.5f));
			gem.tag = "Collectable";
			gem.AddComponent<Rigidbody> ();
			gem.AddComponent<Renderer> ();
			RotatorScript rotator = gem.AddComponent<RotatorScript> ();
			rotator.Speed = 90;
			// Only the first gem turns in BoundsCenterMode, which is why it needs the Renderer
			// added above for bounds.
			rotator.BoundsCenterMode = i == 0;
		}
		GameObject orbiter = Make ("Orbiter", new Vector3 (5, 4, 0));
		RotateAroundScript around = orbiter.AddComponent<RotateAroundScript> ();
		// The orbiter circles the basket and also serves as the spline's target, so the curve's
		// end moves.
		around.RotatePoint = basket.transform;
		around.Speed = 45;
		GameObject water = Make ("Water", new Vector3 (0, 0, 15));
		water.transform.localScale = new Vector3 (10, 0.1f, 10);
		water.AddComponent<Renderer> ();
		water.AddComponent<WaterSimpleScript> ().offestValue = new Vector2 (0.01f, 0);

		// A curve from its start to the orbiter, with preview spheres
		SplineMove spline = Make ("Spline", Vector3.zero).AddComponent<SplineMove> ();
		spline.start = Make ("Spline Start", new Vector3 (-5, 0, 5)).transform;
		spline.target = orbiter.transform;
		spline.spherePrefab = Prefab (new GameObject ("Sphere"));
		spline.SpheresCount = 10;
		spline.displayPreview = true;

		// A staff and a sword against a dummy
		GameObject dummy = Box ("Dummy", new Vector3 (8, 1, 3), new Vector3 (1, 2, 1));
		dummy.AddComponent<DestroyableObject> ().health = 100;
		GameObject ball = Prefab (Box ("Magic Ball", Vector3.zero, new Vector3 (0.3f, 0.3f, 0.3f)));
		ball.AddComponent<Rigidbody> ().useGravity = false;
		MagicBall mb = ball.AddComponent<MagicBall> ();
		mb.liveTime = 3;
		mb.damage = 20;
		GameObject staffObject = Make ("Staff", new Vector3 (8, 1, -3));
		staffObject.AddComponent<AudioSource> ();
		Staff staff = staffObject.AddComponent<Staff> ();
		staff.fireButton = fire;
		staff.bulletPrefab = ball;
		// At (8, 1, -2), the shot point lies one unit along +z from the staff, facing the dummy at
		// z 3.
		staff.shotPoint = Make ("Staff Shot Point", new Vector3 (8, 1, -2), staffObject.transform).transform;
		staff.fireForce = 10;
		staff.fireDelay = 0.5f;
		GameObject swordObject = Make ("Sword", new Vector3 (8, 1, 1.5f));
		Sword sword = swordObject.AddComponent<Sword> ();
		sword.fireButton = fire;
		sword.damage = 10;
		sword.fireDelay = 1;
		sword.animationSpeed = 2;
		// The swing runs from the start at height 2 to the end, which is one unit lower and one
		// further along +z and tipped 60 degrees about x.
		sword.startPos = Make ("Sword Start", new Vector3 (8, 2, 1.5f), swordObject.transform).transform;
		sword.endPos = Make ("Sword End", new Vector3 (8, 1, 2.5f), swordObject.transform).transform;
		sword.endPos.rotation = Quaternion.Euler (60, 0, 0);
		// The blade begins at the sword's start position, and its own collider is what touches the
		// dummy.
		GameObject blade = Box ("Blade", new Vector3 (8, 2, 1.5f), new Vector3 (0.2f, 0.2f, 1.2f), swordObject.transform);
		// A kinematic body is moved by script and not pushed by physics, yet it still reports
		// contacts.
		blade.AddComponent<Rigidbody> ().isKinematic = true;
		blade.AddComponent<SwordDamage> ().sword = sword;
		sword.swordTform = blade.transform;
		// This zone sits 5 below the floor and is 100 by 100 wide, so it catches anything that
		// falls off the arena.
		KillZone (new Vector3 (0, -5, 0), new Vector3 (100, 2, 100));
	}
}
