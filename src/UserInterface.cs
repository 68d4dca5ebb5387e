/*
 * The game's screen: LeftUpText upper left while playing, the localized Win or Loose centred.
 */
using UnityEngine;

public class UserInterface : ParentInterface {
	public static UserInterface Instance;

	public InterfaceMode Mode = InterfaceMode.Game;
	public string LeftUpText = string.Empty;

	private Rect leftUpRect;

	void Awake () {
		// The last UserInterface to wake becomes Instance.
		Instance = this;
	}

	public override void Init () {
		float offset = Interface.defaultButtonSizeX / 10;
		// The rect is inset a tenth of a button width, half the screen wide and one button high;
		// ParentInterface.Start calls Init.
		leftUpRect = new Rect (offset, offset, Interface.FullScreen.width / 2, Interface.defaultButtonSizeY);
	}

	void OnGUI () {
		if (Mode == InterfaceMode.Game) {
			Interface.ShadowLabel (leftUpRect, LeftUpText, TextAnchor.UpperLeft);
		} else if (Mode == InterfaceMode.Win || Mode == InterfaceMode.Loose) {
			// The enum name, "Win" or "Loose", is the localization key; if the key is absent, the
			// name itself is shown.
			Interface.ShadowLabel (Interface.FullScreen, Localizator.GetString (Mode.ToString ()));
		}
	}
}
