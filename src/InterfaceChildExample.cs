/*
 * Sample ParentInterface subclass: Init builds a centered rectangle one third of the screen on
 * each side, and OnGUI draws a "TEST" button in Interface.TextStyle, ignoring whether it was
 * clicked.
 */
using UnityEngine;

public class InterfaceChildExample : ParentInterface {
	
	private Rect myRect;
	
	/** 
	 * Inits rectangle here
	 */
	public override void Init () {
		myRect = new Rect (Screen.width/3,Screen.height/3, Screen.width/3,Screen.height/3);
	}
	
	/** 
	 * Draw button
	 */
	public void OnGUI () {
		GUI.Button (myRect, "TEST", Interface.TextStyle);
	}
}
