/*
 * Fires one physics bullet per ready press of a SmartButton, at most once every fireDelay seconds.
 * Update advances the cooldown timer and calls Fire while the button reports Down. Fire spawns the
 * bullet with a random angular spread and pushes it with an impulse. It can also show a brief
 * flash and play a random shot sound.
 */
using UnityEngine;

public class Pistol : MonoBehaviour {
	
	public SmartButton fireButton;
	public GameObject bulletPrefab;
	public bool shotFlash;
	public GameObject flash;
	public Transform shotPoint;
	public float fireForce;
	public float fireDelay;
	public float fireSpread;
	
	public AudioClip[] shotClips;
	
	/// <summary>
	/// Update sets this once the timer reaches fireDelay, and Fire clears it, so a Down state
	/// during the cooldown does nothing.
	/// </summary>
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
			
			// Random.Range on floats includes both ends, so fireSpread 2 gives an offset anywhere
			// from -2 to 2 degrees; spreadX tilts pitch and spreadY turns yaw.
			float spreadX = Random.Range (-fireSpread, fireSpread);
			float spreadY = Random.Range (-fireSpread, fireSpread);
			
			Vector3 startPos;
			if (shotPoint) {
				startPos = shotPoint.position;
			} else {
				// Without a shotPoint, the muzzle sits one unit forward, one right and one down
				// from this transform.
				startPos = tform.position + tform.forward + tform.right - tform.up;
			}
			
			Quaternion rot;
			rot = Quaternion.Euler (tform.eulerAngles.x + spreadX, tform.eulerAngles.y + spreadY, tform.eulerAngles.z);
			
			GameObject bullet = (GameObject)Instantiate (bulletPrefab, startPos,rot);
			bullet.rigidbody.AddForce (bullet.transform.forward * fireForce, ForceMode.Impulse);
			
			if (shotFlash) {
				GameObject fl = Instantiate (flash, startPos, Quaternion.identity) as GameObject;
				// The flash object lives for only 0.02 seconds.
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
