/*
 * Fires a volley: each ready press spawns bulletsPerShot bullets from the same muzzle, and each
 * bullet gets its own random spread, impulse, flash and sound. Update keeps the cooldown timer and
 * calls Fire while the SmartButton reports Down. The cooldown applies to the whole volley, not to
 * each bullet.
 */
using UnityEngine;

public class Shotgun : MonoBehaviour {
	
	public SmartButton fireButton;
	public GameObject bulletPrefab;
	public bool shotFlash;
	public GameObject flash;
	public Transform shotPoint;
	public float fireForce;
	public float fireDelay;
	public float fireSpread;
	public int bulletsPerShot;
	
	public AudioClip[] shotClips;
	
	private bool readyToFire;
	private float timer;
	private Transform tform;
	
	void Start () {
		tform = transform;
	}
	
	void Update () {
		timer += Time.deltaTime;
		if (timer >= fireDelay) {
			readyToFire = true;
		}
		switch (fireButton.buttonState) {
		case SmartButton.ButtonState.Down:
			Fire();
			break;
		}
	}
	
	void Fire () {
		if (readyToFire) {
			readyToFire = false;
			timer = 0;
			// If bulletsPerShot is zero or less, the loop spawns nothing, yet the cooldown still
			// restarts.
			for (int i=0;i<bulletsPerShot;i++) {
				float spreadX = Random.Range (-fireSpread, fireSpread);
				// Yaw spread is doubled, so fireSpread 3 gives yaw from -6 to 6 degrees against
				// pitch from -3 to 3, a wider horizontal spray.
				float spreadY = Random.Range (-fireSpread*2, fireSpread*2);
				
				Vector3 startPos;
				if (shotPoint) {
					startPos = shotPoint.position;
				} else {
					startPos = tform.position + tform.forward + tform.right - tform.up;
				}
				
				Quaternion rot;
				rot = Quaternion.Euler (tform.eulerAngles.x + spreadX, tform.eulerAngles.y + spreadY, tform.eulerAngles.z);
				
				GameObject bullet = (GameObject)Instantiate (bulletPrefab, startPos,rot);
				// Each bullet gets the full fireForce impulse along its own spread direction.
				bullet.rigidbody.AddForce (bullet.transform.forward * fireForce, ForceMode.Impulse);
				
				if (shotFlash) {
					GameObject fl = Instantiate (flash, startPos, Quaternion.identity) as GameObject;
					Destroy (fl, 0.02f);
				}
				
				if (shotClips.Length > 0) {
					AudioClip fireSound = shotClips[Random.Range (0, shotClips.Length)];
					if (fireSound) {
						audio.PlayOneShot (fireSound);
					}
				}
			}
		}
	}
}
