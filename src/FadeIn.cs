/*
 * For three seconds after a level loads, covers Interface.FullScreen with a 1x1 texture that
 * starts black and is blended toward clear on every GUI call.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {

	private Texture2D black;

	void Start () {
		black = new Texture2D (1,1);
		black.SetPixels (new Color[] {Color.black});
		black.Apply ();
	}

	void OnGUI () {
		if (Time.timeSinceLevelLoad < 3) {
			GUI.DrawTexture (Interface.FullScreen, black,ScaleMode.StretchToFill, true);
			// The lerp factor reaches 1 at two seconds, so from then on the overlay is fully
			// clear.
			black.SetPixel (0,0,Color.Lerp(black.GetPixel (0,0), Color.clear, Time.timeSinceLevelLoad/2f));
			black.Apply (); 
		}
	}
}
