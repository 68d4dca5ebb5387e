/*
 * First-person controller. Each frame turns the body around world Y by the view delta's x, and
 * pitches the camera by its y with a clamp at ±85 degrees. Each physics step turns the joystick
 * input into local-space movement, adds a tenth of gravity, scales by movementSpeed, adds a
 * decaying jump force, and moves the CharacterController. Start sizes and places the jump button,
 * leaving room for the banner when one is shown.
 */
using UnityEngine;

public class FPC : MonoBehaviour {
	public float movementSpeed = 20;
	public float jumpSpeed = 8;
	public float inAirMultiplier = 0.25f;
	public Vector2 rotationSpeed = new Vector2(50,25);
	
	// Privates
	private Transform tform;		// Cached transform
	public Transform cameraTform;	// Camera transform

	// Jumping
	private float jumpForce;
	private bool jumpUp = false;
	
	// Movement
	private Vector3 movement;		// Result movement
	private bool canJump;			// Can the character jump?
	private bool isJumping;			// Is he jumping right now? (used for in air multiplier)
	
	private CharacterController character;
	private JoystickControl joy;
	private DeltaView deltaView;
	private SmartButton jumpButton;

	// Use this for initialization
	protected virtual void Start () {
		tform = transform;
		character = GetComponent<CharacterController>();
		joy = GetComponent<JoystickControl>();
		deltaView = GetComponent<DeltaView>();
		jumpButton = GetComponent<SmartButton>();

		float sy;
		if(!Interface.BannerShow){
			sy = Screen.height;
		}
		else{
			sy = Screen.height - Interface.bannerSizeY;
		}
		jumpButton.ControlRect= new Rect(Screen.width * 0.65f, sy * 0.75f, Interface.defaultButtonSizeX * 1.5f, Interface.defaultButtonSizeY * 1.5f);
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		tform.Rotate(0, deltaView.delta.x, 0, Space.World);
		UpdateCameraRotation();
	}
	
	void CalculateMovement(){
		movement = tform.TransformDirection(new Vector3(joy.joyPosition.x, 0, joy.joyPosition.y));
		
		// Gravity is added before scaling by movementSpeed. With gravity -9.81 and speed 20, the
		// fall speed is about 19.6 units per second.
		movement += Physics.gravity / 10;
		movement *= movementSpeed;

		if (Input.GetKey(KeyCode.Space) || jumpButton.buttonState == SmartButton.ButtonState.Stay) {
			// Можно ли прыгнуть
			if (character.isGrounded) {
				jumpUp = true;
				jumpForce = jumpSpeed;
			}
		}
		
		CalcJump();
		
		movement += Vector3.up * jumpForce;
		movement *= Time.deltaTime;
	}

	// Прыжок
	void CalcJump(){
		// The force drops by 1 per physics step, not per second. With jumpSpeed 8, the upward
		// terms are 7, 6, … 0, then -1, and after that 0 once jumpUp clears.
		if (jumpUp) {
			jumpForce--;
			if (jumpForce < 0) {
				jumpUp = false;
			}
		} else {
			jumpForce = 0;
		}
	}
	
	protected virtual void FixedUpdate () {
		CalculateMovement();
		character.Move(movement);
	}
	
	// Прицел(?)
	private void UpdateCameraRotation(){
		cameraTform.Rotate(deltaView.delta.y, 0, 0, Space.Self);
		float xAngle = cameraTform.localEulerAngles.x;
		// localEulerAngles.x comes back in 0..360, so for example 350 is mapped to -10 before the
		// clamp.
		if(Mathf.Abs(xAngle) > 180){
			xAngle -= 360 * Mathf.Sign(xAngle);
		}
		if(Mathf.Abs(xAngle) > 85){
			// For example, a pitch of 270 maps to -90 and is clamped to -85.
			Quaternion cTransRot = Quaternion.Euler(85 * Mathf.Sign(xAngle), cameraTform.localEulerAngles.y, cameraTform.localEulerAngles.z);
			cameraTform.localRotation = cTransRot;
		}
	}
}
