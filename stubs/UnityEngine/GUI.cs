// A stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn: each call of a frame
// is one line of Engine.screen, and buttons answer the mouse that the host set.
namespace UnityEngine {
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState ();
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public int fontSize;
		public Font font;

		public GUIStyle () { }
		public GUIStyle (GUIStyle other) {
			normal.textColor = other.normal.textColor;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			fontSize = other.fontSize;
			font = other.font;
		}
	}

	public static class GUI {
		static void Draw (string call, Rect r, string content) { Engine.screen.Add (call + " " + r + " " + content); }
		// A texture shows its name, or without one its size and first pixel.
		static string Show (Texture t) {
			if (t == null) return "";
			Texture2D t2 = t as Texture2D;
			return t.name ?? t.width + "x" + t.height + (t2 == null ? "" : " " + t2.GetPixel (0, 0));
		}

		public static void Label (Rect position, string text, GUIStyle style) { Draw ("Label", position, text); }
		// True in the frame of a click (release) inside the rect.
		public static bool Button (Rect position, string text, GUIStyle style) {
			Draw ("Button", position, text);
			return Input.Clicked (position);
		}
		public static bool Button (Rect position, Texture image, GUIStyle style) {
			Draw ("Button", position, Show (image));
			return Input.Clicked (position);
		}
		// True while the mouse is held in the rect.
		public static bool RepeatButton (Rect position, Texture image, GUIStyle style) {
			Draw ("RepeatButton", position, Show (image));
			return Input.Held (position);
		}
		public static void DrawTexture (Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true) {
			Draw ("DrawTexture", position, Show (image));
		}
	}
}
