/*
 * A Bullet whose lifetime countdown only starts after Shot is called, so it can wait unfired.
 */
using UnityEngine;

public class MagicBall : Bullet {
	private bool isShot;

	protected override void Update(){
		if (isShot == true) {
			base.Update();
		}
	}

	public void Shot(){
		this.isShot = true;
	}
}
