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
		UpdateHalthBar ();
	}

	private void UpdateHalthBar(){

		float halPc = ((float)currentHealth / (float)health);

		HBGreen.localScale = new Vector3(HBGreen.localScale.x, HBGreen.localScale.y, halPc);
		HBGreen.localPosition= new Vector3((1-halPc)*5, HBGreen.localPosition.y, HBGreen.localPosition.z);

		HBRed.localScale = new Vector3(HBRed.localScale.x, HBRed.localScale.y, 1-halPc);
		HBRed.localPosition = new Vector3(-5+(1-halPc)*5, HBRed.localPosition.y, HBRed.localPosition.z);
	}
}
