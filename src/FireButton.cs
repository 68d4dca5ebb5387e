/*
 * A SmartButton that sets its own rectangle before base Start runs. It sits at 80% of screen width
 * and 68% of the usable height, which is the screen minus the banner when one is shown, at twice
 * the default button size.
 */
using UnityEngine;

public class FireButton : SmartButton {
	protected override void Start () {
		float buttonX = Screen.width;
		float buttonY;
		if(!Interface.BannerShow){
			buttonY = Screen.height;
		}else{
			buttonY = Screen.height-Interface.bannerSizeY;
		}

		ControlRect = new Rect (buttonX * 0.8f, buttonY * 0.68f, Interface.defaultButtonSizeX*2, Interface.defaultButtonSizeY*2);

		base.Start();
	}
}
