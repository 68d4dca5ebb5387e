/*
 * Charges and then releases a magic projectile. A press creates a ball at the shot point and
 * parents it there so it follows the staff. A release detaches the ball, calls its MagicBall.Shot
 * and pushes it forward with an impulse. Mouse button 0 drives this when a mouse is present;
 * otherwise the SmartButton's Down and Up states do. Both steps wait for the fireDelay cooldown,
 * but only Fire clears readiness and restarts the timer.
 */
using UnityEngine;

public class Staff : MonoBehaviour {
	
	public SmartButton fireButton;
	public GameObject bulletPrefab;
	public Transform shotPoint;
	public float fireForce;
	public float fireDelay;
	public float fireSpread;
	
	public AudioClip[] shotClips;
	
	private bool readyToFire;
	private float timer;
	/// <summary>
	/// Holds the most recently created ball from the press until the release.
	/// </summary>
	private GameObject bullet;
	private Transform tform;
	
	void Start () {
		tform = transform;
	}
	
	void Update () {
		timer += Time.deltaTime;
		if (timer >= fireDelay) {
			readyToFire = true;
		}
		
		if (Input.mousePresent) {
			if (Input.GetMouseButtonDown(0)) {
				CreateBullet();
			}
			if (Input.GetMouseButtonUp(0)) {
				Fire();
			}
		} else {
			switch (fireButton.buttonState) {
			case SmartButton.ButtonState.Down:
				CreateBullet();
				break;
			case SmartButton.ButtonState.Up:
				Fire();
				break;
			}
		}
		
	}
	
	void Fire () {
		if (readyToFire) {
			readyToFire = false;
			timer = 0;
			
			// A release with no ball created yet only restarts the cooldown.
			if (bullet) {
				// The ball is unparented first so that it leaves the shot point instead of moving
				// with the staff.
				bullet.transform.parent = null;
				bullet.GetComponent<MagicBall>().Shot();
				bullet.rigidbody.AddForce (bullet.transform.forward * fireForce, ForceMode.Impulse);
				bullet = null;
				
				if (shotClips.Length > 0) {
					AudioClip fireSound = shotClips[Random.Range (0, shotClips.Length)];
					if (fireSound) {
						audio.PlayOneShot (fireSound);
					}
				}
			}
		}
	}
	
	void CreateBullet () {
		if (readyToFire) {
			float spreadX = Random.Range (-fireSpread, fireSpread);
			float spreadY = Random.Range (-fireSpread, fireSpread);
			
			Vector3 startPos;
			if (shotPoint) {
				startPos = shotPoint.position;
			} else {
				startPos = tform.position + tform.forward + tform.right - tform.up;
			}
			
			Quaternion rot;
			rot = Quaternion.Euler (tform.eulerAngles.x + spreadX, tform.eulerAngles.y + spreadY, tform.eulerAngles.z);
			
			bullet = (GameObject)Instantiate (bulletPrefab, startPos,rot);
			// With no shotPoint the parent is null, so the ball stays in world space until it is
			// fired.
			bullet.transform.parent = shotPoint;
		}
	}
}
