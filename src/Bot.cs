/*
 * A melee enemy that faces its target with pitch and roll removed, and walks toward it with
 * gravity applied while more than 5 units away. Every attackDelay seconds within attackDistance it
 * damages the target's DestroyableObject. Each frame it also raycasts 2 units ahead and jumps if
 * grounded and the jump cooldown is over 1 second. It then runs the base Update, which turns the
 * health bar toward the main camera. When destroyed, it reports a kill to ShooterController.
 */
using UnityEngine;

public class Bot : HealthBarDO {
	public Transform target;

	public float speed;
	public float attackDelay;
	public float attackDistance;

	public float jumpSpeed;

	public int damage;

	// Privates
	float jumpDelay;
	float timer;
	DestroyableObject targetDO;

	CharacterController character;

	void Start(){
		base.Start();
		targetDO = target.GetComponent<DestroyableObject>();
		character = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	protected override void Update () {
		// Jump
		if (jumpDelay < 2) {
			// The cooldown stops growing at 2, which is enough to pass the check in Jump.
			jumpDelay+=Time.deltaTime;
		}

		if(target){
			// Look at target
			Tform.LookAt (target);
			Tform.eulerAngles = new Vector3(0, Tform.eulerAngles.y, 0);
			// Move
			if(Vector3.Distance(Tform.position, target.position) > 5){
				character.Move((Tform.forward * speed + Physics.gravity) * Time.deltaTime);
			}
			// Attack
			timer += Time.deltaTime;
			// The timer keeps counting even out of range. After a long approach, the first hit
			// lands as soon as the bot is in range.
			if(Vector3.Distance(Tform.position, target.position) < attackDistance && timer >= attackDelay){
				timer = 0;
				targetDO.TakeDamage(damage);
			}
		}

		jumpRay();
		base.Update ();
	}

	void OnDestroy(){
		ShooterController.Instance.killEnemy ();
	}

	void jumpRay(){
		Vector3 forward = Tform.TransformDirection(Vector3.forward);
		if (Physics.Raycast(transform.position, forward, 2) ) {
			Jump();
			Debug.Log("Ray");
		}
	}
	
	void Jump(){
		if (character.isGrounded && jumpDelay>1) {
			Vector3 jumpVector = Tform.up * jumpSpeed;
			character.Move(Vector3.Lerp(Tform.position, jumpVector, 1));
			jumpDelay = 0;
		}
	}
}
