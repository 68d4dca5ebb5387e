/*
 * Adds a weapon switcher and HUD to the first-person controller. Start lays out three weapon
 * buttons in a row with health and score labels below them, and activates the current weapon
 * object. Each OnGUI pass handles the buttons: a press enables only the matching weapon script and
 * swaps which weapons entry is active. It also draws localized health from the player's
 * DestroyableObject and the kill count from ShooterController.
 */
using UnityEngine;

public class FPS : FPC {
	public Pistol pistol;
	public Texture2D pistolTexture;
	private Rect pistolButtonRect;

	public Machinegun machinegun;
	public Texture2D machinegunTexture;
	private Rect machinegunButtonRect;

	public Shotgun shotgun;
	public Texture2D shotgunTexture;
	private Rect shotgunButtonRect;

	public GameObject[] weapons;
	public GameObject weapon;

	private Rect healthRect;
	private Rect scoresRect;

	DestroyableObject destO;

	public GUIStyle textStyle;

	private GUIStyle buttonStyle;


	protected override void Start () {
		base.Start ();
		InitRects ();
		destO = GetComponent<DestroyableObject>();

		buttonStyle = new GUIStyle ();
		if (weapon == null) {
			// The weapons array needs at least one entry. The buttons index it at 0, 1 and 2 for
			// pistol, machinegun and shotgun.
			weapon = weapons[0];
		}
		weapon.SetActive (true);
	}

	void InitRects(){
		float buttonSize = Interface.defaultButtonSizeX;
		float buttonHeight = Interface.defaultButtonSizeY;

		// Gaps are a tenth of the button size. With buttons 100 wide, the three x positions are
		// 10, 120 and 230.
		float offset = buttonSize / 10;
		float offsetY = buttonHeight / 10;

		pistolButtonRect = new Rect (offset, offsetY, buttonSize, buttonHeight );
		machinegunButtonRect = new Rect (offset * 2 + buttonSize, offsetY, buttonSize, buttonHeight );
		shotgunButtonRect = new Rect (offset * 3 + buttonSize * 2 , offsetY, buttonSize, buttonHeight );

		healthRect = new Rect (offset, buttonHeight + offsetY * 2, buttonSize * 5, buttonHeight * 2);
		scoresRect = new Rect (offset, offsetY * 6 + buttonHeight, buttonSize * 5, buttonHeight * 2);
	}

	void OnGUI(){
		if (GUI.Button (pistolButtonRect, pistolTexture, buttonStyle)) {
			pistol.enabled = true;
			machinegun.enabled = false;
			shotgun.enabled = false;
			// Deactivate the old object before reassigning weapon, otherwise it would stay
			// visible.
			weapon.SetActive(false);
			weapon = weapons[0];
			weapon.SetActive(true);
		}
		if (GUI.Button (machinegunButtonRect, machinegunTexture, buttonStyle)) {
			pistol.enabled = false;
			machinegun.enabled = true;
			shotgun.enabled = false;
			weapon.SetActive(false);
			weapon = weapons[1];
			weapon.SetActive(true);
		}
		if (GUI.Button (shotgunButtonRect, shotgunTexture, buttonStyle)) {
			pistol.enabled = false;
			machinegun.enabled = false;
			shotgun.enabled = true;
			weapon.SetActive(false);
			weapon = weapons[2];
			weapon.SetActive(true);
		}
		GUI.Label (healthRect, Localizator.GetString ("Health") + ": " +  destO.currentHealth.ToString(), textStyle);
		GUI.Label (scoresRect, Localizator.GetString ("Scores") + ": " + ShooterController.Instance.killedEnemy.ToString(),textStyle);
	}
}
