/*
 * Swings a sword transform from a start pose toward an end pose and back, at most once every
 * fireDelay seconds. Update restores readiness, starts a swing on the SmartButton's Down or Stay
 * state and sets canDamage. It then moves the blade each frame through AnimateSword.
 */
using UnityEngine;

public class Sword : MonoBehaviour {
	
	public SmartButton fireButton;
	public int damage;
	public float fireDelay;
	protected bool readyToFire;
	protected float timer;
	
	public Transform startPos;
	public Transform endPos;
	public Transform swordTform;
	
	public bool canDamage;
	public float animationSpeed;
	
	private bool toEndPos;
	
	protected virtual void Update () {
		// The timer only runs between swings and resets when readiness returns, so a held button
		// swings again every fireDelay seconds.
		if (!readyToFire) timer += Time.deltaTime;
		if (timer >= fireDelay) {
			readyToFire = true;
			timer = 0;
		}
		switch (fireButton.buttonState) {
		case SmartButton.ButtonState.Down:
			if (readyToFire) {
				readyToFire = false;
				toEndPos = true;
				canDamage = true;
			}
			break;
		case SmartButton.ButtonState.Stay:
			if (readyToFire) {
				readyToFire = false;
				toEndPos = true;
				canDamage = true;
			}
			break;
		}
		
		AnimateSword();
	}
	
	void AnimateSword () {
		if (toEndPos) {
			// The blade moves along the start-to-end offset at animationSpeed*5 times that offset
			// per second. The forward phase ends once the blade drops below the end pose's local
			// height.
			swordTform.Translate ((endPos.localPosition - startPos.localPosition) * Time.deltaTime * animationSpeed * 5,Space.Self);
			swordTform.rotation = Quaternion.Lerp (swordTform.rotation, endPos.rotation, Time.deltaTime * animationSpeed);
			if (swordTform.localPosition.y < endPos.localPosition.y) toEndPos = canDamage = false;
		} else {
			// On the way back, position and rotation each close a fraction of the remaining gap to
			// the start pose every frame.
			swordTform.position = Vector3.Lerp (swordTform.position, startPos.position, Time.deltaTime * animationSpeed);
			swordTform.rotation = Quaternion.Lerp (swordTform.rotation, startPos.rotation, Time.deltaTime * animationSpeed);
		}
	}
}
