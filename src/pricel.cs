/*
 * Sets a visibility flag from the interface mode each frame, and OnGUI draws the texture centred
 * while the flag holds.
 */
using UnityEngine;

public class pricel : MonoBehaviour 
{
	public Texture2D		crosshairTexture;
	public UserInterface 	UserInt;
	Rect					position;

	bool					visible = true;
	
	#region Methods
	// Use this for initialization
	void Start () 
	{
		// The rectangle is centred once here; for example, a screen width of 800 and a texture
		// width of 32 give x = 384.
		position = new Rect ((Screen.width - crosshairTexture.width) * 0.5f, (Screen.height - crosshairTexture.height) * 0.5f, crosshairTexture.width, crosshairTexture.height);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Modes other than these three leave the flag unchanged.
		if (UserInt.Mode == InterfaceMode.Game) 
		{
			visible = true;
		}

		if (UserInt.Mode == InterfaceMode.GameMenu) 
		{
			visible = false;
		}
		
		if (UserInt.Mode == InterfaceMode.Loose) 
		{
			visible = false;
		}
	}
	
	void OnGUI() 
	{
		if (visible) 
		{
			GUI.DrawTexture (position, crosshairTexture);
		}
	}
	#endregion
}
