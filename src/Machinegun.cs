/*
 * Player machine gun. Time accumulates every frame, and the gun becomes ready once fireDelay has
 * passed. While fireButton is Down or Stay, it spawns a bullet at shotPoint or a local offset,
 * with random pitch and yaw spread, and pushes it with an impulse. It can also show a muzzle flash
 * and plays a random shot clip.
 */
using UnityEngine;

public class Machinegun : MonoBehaviour {
	public SmartButton fireButton;
	public GameObject bulletPrefab;
	public bool shotFlash;
	public GameObject flash;
	public Transform shotPoint;
	public float fireForce;
	public float fireDelay;
	public float fireSpread;

	// SFX
	public AudioClip[] shotClips;
	
	// Privates
	protected bool readyToFire;
	protected float timer;
	
	private Transform tform;

	protected virtual void Start () {
		tform = transform;
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		timer += Time.deltaTime;
		if(timer >= fireDelay){
			readyToFire = true;
		}
		// Any other button state skips firing, but the timer keeps running, so the first press
		// after a pause fires at once.
		switch (fireButton.buttonState) {
			case SmartButton.ButtonState.Down:
				Fire ();
				break;
			case SmartButton.ButtonState.Stay:
				Fire ();
				break;
		}
	}
	
	protected virtual void Fire(){
		if(readyToFire){
			readyToFire = false;
			// Resetting here limits the rate. With fireDelay 0.1, shots come at most once per 0.1
			// seconds, rounded up to whole frames.
			timer = 0;
			
			float featherX = UnityEngine.Random.Range (-fireSpread, fireSpread);
			float featherY = UnityEngine.Random.Range (-fireSpread, fireSpread);
			Vector3 firePoint;

			if(shotPoint){
				firePoint = shotPoint.position;
			}else{
				firePoint = tform.position + tform.forward + tform.right - tform.up;
			}

			Quaternion rot = Quaternion.Euler(tform.eulerAngles.x + featherX, tform.eulerAngles.y + featherY, 0);

			GameObject go = (GameObject)Instantiate(bulletPrefab, firePoint, rot);
			go.rigidbody.AddForce(go.transform.forward * fireForce, ForceMode.Impulse);

			if(shotFlash){
				GameObject flash1 = Instantiate(flash, firePoint, Quaternion.identity) as GameObject; 
				// The flash lives 0.02 seconds, roughly one frame at 50 frames per second.
				Destroy(flash1, 0.02f);
			}

			if(shotClips.Length>0){
				AudioClip sound = shotClips[Random.Range(0, shotClips.Length)];
				if(sound){
					audio.PlayOneShot(sound);
				}
			}
		}
	}
}
