/*
 * Tests the user interface layer by loading levels, running frames through Play and reading the
 * lines that Engine.screen records, plus static state on Interface, Screen, Input, PlayerPrefs and
 * Application. All tests share that static state and run one at a time, so several of them restore
 * what they change: colours, banner text and platform. Interface.Reinit reads the screen size and
 * banner when called, so it must run after either changes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class InterfaceTests {
	[Fact]
	public void MenuSampleDrawsTestAndFadesInFromBlack () {
		Play.Level (0);
		Play.Frames (1);
		// Button rect 341, 256 is a third of the 1024 by 768 screen that Play sets up.
		Assert.Contains ("Button (341, 256, 341, 256) TEST", Engine.screen);
		Assert.True (Play.Shows ("1x1 RGBA(0.000, 0.000, 0.000, 1.000)"));
		// After 101 more frames the same 1x1 black texture has alpha 0, and fifty frames later no
		// DrawTexture line is drawn at all.
		Play.Frames (101);
		Assert.True (Play.Shows ("1x1 RGBA(0.000, 0.000, 0.000, 0.000)"));
		Play.Frames (50);
		Assert.DoesNotContain (Engine.screen, l => l.StartsWith ("DrawTexture"));
	}

	[Fact]
	public void CrosshairIsCentredAndShownOnlyInGame () {
		Play.Level (1);
		Play.Frames (1);
		// (1024 - 32) / 2 = 496 and (768 - 32) / 2 = 368, so the 32-pixel crosshair sits at the
		// screen centre.
		Assert.Contains ("DrawTexture (496, 368, 32, 32) crosshair", Engine.screen);
		UserInterface.Instance.Mode = InterfaceMode.GameMenu;
		Play.Frames (1);
		Assert.False (Play.Shows ("crosshair"));
		UserInterface.Instance.Mode = InterfaceMode.Game;
		Play.Frames (1);
		Assert.True (Play.Shows ("crosshair"));
	}

	[Fact]
	public void ReinitSizesTheInterfaceFromTheScreen () {
		Assert.False (Interface.BannerShow);
		Screen.width = 800;
		Screen.height = 600;
		Interface.Reinit ();
		Assert.Equal (75, Interface.defaultButtonSizeX);
		Assert.Equal (new Rect (0, 0, 800, 600), Interface.FullScreen);
		Assert.Equal (50, Interface.TextStyle.fontSize);
		Screen.width = 1024;
		Screen.height = 768;
		Interface.Reinit ();
		Assert.Equal (96, Interface.defaultButtonSizeX);
	}

	[Fact]
	public void ColoursRebuildTheStyles () {
		Interface.FontColor = new Color (1, 0, 0, 1);
		Interface.ShadowColor = new Color (0, 0, 1, 1);
		// A red font gives green 0 and a blue shadow gives blue 1, so the setters rebuild both
		// styles at once.
		Assert.Equal (0, Interface.TextStyle.normal.textColor.g);
		Assert.Equal (1, Interface.ShadowTextStyle.normal.textColor.b);
		// Resetting to white and black keeps later tests on the default colours.
		Interface.FontColor = Color.white;
		Interface.ShadowColor = Color.black;
		Assert.Equal (1, Interface.TextStyle.normal.textColor.g);
	}

	[Fact]
	public void RepeatButtonTakesTouchesFlippedAndTheHeldMouse () {
		Play.Build (() => { });
		Rect rect = new Rect (0, 100, 100, 100);
		// Touch y is flipped against the 768 height: 600 becomes 168, inside the rect's 100 to 200
		// span, while 150 becomes 618, outside.
		Input.SetTouch (1, 50, 600);
		Play.Frames (1);
		Assert.True (Interface.RepeatButton (rect, null));
		Input.SetTouch (1, 50, 150);
		Play.Frames (1);
		Assert.False (Interface.RepeatButton (rect, null));
		// The banner at the bottom doesn't move the flip
		TextAsset banner = (TextAsset)Resources.Load ("banner");
		banner.text = "True";
		Interface.Reinit ();
		try {
			Input.SetTouch (1, 50, 600);
			Play.Frames (1);
			Assert.True (Interface.RepeatButton (rect, null));
		} finally {
			banner.text = "False";
			Interface.Reinit ();
		}
		// A held mouse at y 150 counts without flipping and without a frame.
		Input.SetMouseButton (true, 50, 150);
		Assert.True (Interface.RepeatButton (rect, null));
	}

	[Fact]
	public void PartedButtonDrawsThreePartsAndClicksOnItsWholeWidth () {
		Play.Build (() => { });
		Play.Frames (1);
		Texture2D t = Interface.GetTexture ("pistol");
		Input.SetMouseButton (false, 600, 120);
		// The left part is 144 wide and ends at x 300 (156 + 144); the right part, 50 wide from
		// the last argument, starts at 500.
		Assert.True (Interface.DrawPartedButton (new Rect (300, 100, 200, 50), t, t, t, "Play", 50));
		Assert.Equal ("DrawTexture (156, 100, 144, 50) pistol", Engine.screen[0]);
		Assert.Equal ("DrawTexture (500, 100, 50, 50) pistol", Engine.screen[1]);
		Assert.Equal ("Label (300, 100, 200, 50) Play", Engine.screen[4]);
		Assert.False (Interface.Button (new Rect (0, 0, 100, 100), t));
	}

	[Fact]
	public void TexturesComeByNameAndPrefix () {
		// Prefix "p" matches only pistol, and an empty prefix matches all four textures.
		Assert.Equal (new[] { "pistol" }, Interface.GetTextures ("p").Select (t => t.name));
		Assert.Equal (4, Interface.GetTextures ("").Length);
		Assert.Empty (Interface.GetTextures ("x"));
		Assert.Equal (32, Interface.GetTexture ("crosshair").width);
		// An unknown name throws instead of returning null.
		Assert.Throws<KeyNotFoundException> (() => Interface.GetTexture ("none"));
	}

	[Fact]
	public void ControlsSettingsDefaultToTheAccelerometerAndIPhoneCannotClose () {
		// With no stored preference the accelerometer is on; a stored 0 turns it off.
		Interface.LoadControlsSettings ();
		Assert.True (Interface.UseAccelerometer);
		PlayerPrefs.SetInt ("UseAccelerometer", 0);
		Interface.LoadControlsSettings ();
		Assert.False (Interface.UseAccelerometer);
		Assert.True (Interface.IsClosable ());
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.False (Interface.IsClosable ());
		// Restores the platform so later tests can close.
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	[Fact]
	public void LocalizatorGivesStringsOrTheKeyAndSoundPlayerSkipsMissingSounds () {
		Assert.Equal (SystemLanguage.English, Localizator.defaultLanguage);
		Assert.Equal ("You win!", Localizator.GetString ("Win"));
		// An unknown key comes back unchanged.
		Assert.Equal ("Nothing", Localizator.GetString ("Nothing"));
		string output = Play.Output (() => {
			SoundPlayer.PlaySound ("win");
			SoundPlayer.PlaySound ("none");
		});
		Assert.Contains ("sound: win", output);
		Assert.Contains ("Sound not found: none", output);
		Assert.DoesNotContain ("sound: none", output);
	}

	[Fact]
	public void LevelLoaderLoadsTheBuildIndexOneUp () {
		Play.Level (0);
		// LoadLevel (1) lands on build index 2; a failed load of 5 prints a message and leaves
		// level 2 loaded.
		LevelLoader.LoadLevel (1);
		Assert.Equal (2, Application.loadedLevel);
		Assert.NotNull (Play.Find<Collectioner> ());
		Assert.Contains ("couldn't be loaded", Play.Output (() => LevelLoader.LoadLevel (5)));
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void RandomFactoryPicksOnlyInRange () {
		GameObject a = new GameObject ("A"), b = new GameObject ("B");
		RandomFactory f = new RandomFactory { Objects = new[] { a, b } };
		Assert.Same (b, f.Get (1));
		// Indices outside 0 to 1 give null rather than throwing.
		Assert.Null (f.Get (2));
		Assert.Null (f.Get (-1));
		Assert.Contains (f.GetRandom (), f.Objects);
		Assert.Contains (f.Objects.Rnd (), f.Objects);
		Assert.Same (a, new List<GameObject> { a }.Rnd ());
	}
}
