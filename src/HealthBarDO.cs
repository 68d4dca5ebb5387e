/*
 * A DestroyableObject whose health bar faces the main camera every frame. After non-lethal damage
 * it resizes the green and red parts along local z and shifts them in x by the remaining health
 * fraction.
 */
using UnityEngine;

public class HealthBarDO : DestroyableObject {
	public Transform healthBar;
	public Transform HBGreen;
	public Transform HBRed;

	// Update is called once per frame
	protected virtual void Update () {
		healthBar.LookAt (Camera.main.transform.position);
	}

	public override void Damage ()
	{
		base.Damage ();
		UpdateHealthBar ();
	}

	private void UpdateHealthBar(){

		// The float cast avoids integer division. For example, 30 of 100 gives 0.3: green scale
		// 0.3 at x 3.5, and red scale 0.7 at x -1.5.
		float healthPc = (float)currentHealth / health;

		HBGreen.localScale = new Vector3(HBGreen.localScale.x, HBGreen.localScale.y, healthPc);
		HBGreen.localPosition= new Vector3((1-healthPc)*5, HBGreen.localPosition.y, HBGreen.localPosition.z);

		HBRed.localScale = new Vector3(HBRed.localScale.x, HBRed.localScale.y, 1-healthPc);
		HBRed.localPosition = new Vector3(-5+(1-healthPc)*5, HBRed.localPosition.y, HBRed.localPosition.z);
	}
}
