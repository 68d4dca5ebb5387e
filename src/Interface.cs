/*
 * Holds shared GUI state for the game. On first use, the static constructor runs Init, which reads
 * a banner flag from a Resources text asset and sizes square buttons and the banner strip from the
 * smaller screen side. Init also sets FullScreen to the area above the banner, builds the text and
 * shadow styles, and loads every interface texture into a dictionary keyed by name. The shadowed
 * labels draw the shadow style, offset by ShadowShift, before the text style. The buttons use
 * defaultStyle, so only their textures show. Reinit repeats the whole setup.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Interface {
	
	/** Is interface was initialized */
	public static bool Inited=false;
	
	// All textures from /Resources/Images/Interface/UI
	private static Dictionary<string,Texture2D> textures;
	
	/** Show banner or not */
	public static bool BannerShow = false;
	
	/** Use accelerometer or mouse */
	public static bool UseAccelerometer=false;
	
	// Size of normal square button
	private static float _defaultButtonSizeX;
	private static float _defaultButtonSizeY;
	
	// Size of banner
	private static float _bannerSizeX;
	private static float _bannerSizeY;
	
	// Position and size of banner rectangle
	private static Rect _bannerRect = new Rect (0,0,0,0);
	
	/** Rectangle with size of screen */
	private static Rect fullScreen;
	
	/// <summary>
	/// Only SetBundleFromFile writes this, so it stays null until that method succeeds.
	/// </summary>
	public static string BundleID;
	/** Shadow shift from text and rectangle. In pixels x koeff, relative to screen */
	public static float ShadowShift = 0.003f;
	
	/** GUIStyle without text and backgrounds */
	public static GUIStyle defaultStyle;
	/** GUIStyle for text */
	public static GUIStyle TextStyle;
	/** GUIStyle for shadows */
	public static GUIStyle ShadowTextStyle;
	
	// White font color
	private static Color fontColor=Color.white;
	// Black font color
	private static Color shadowColor=Color.black;
	
	/** Font size = MIN(width,height)/fontCoeff */
	public static float FontCoeff=12;
	
	/** Name of custom font for interface */
	public static string UserFontName=string.Empty;
	/** Name of korean font for interface */
	public static string KoreanFontName="font";
	
	// Call static constructor
	static Interface () {
		// Runs once before any member is first used, so every size below reflects the screen size
		// at that moment.
		Init ();
	}
	
	#region static variables
	
	public static float defaultButtonSizeX {
		get { return _defaultButtonSizeX;}
	}
	
	public static float defaultButtonSizeY {
		get { return _defaultButtonSizeY;}
	}
	
	public static float bannerSizeX {
		get { return _bannerSizeX;}
	}
	
	public static float bannerSizeY {
		get { return _bannerSizeY;}
	}
	
	public static Rect bannerRect {
		get { return _bannerRect;}
	}
	
	public static Rect FullScreen {
		get { return fullScreen;}
	}
	
	public static Color FontColor {
		get {
			return fontColor;
		}
		// Each style copies the color when it is built, so the setter rebuilds all three styles. A
		// change to FontCoeff alone takes effect only at the next rebuild.
		set {
			fontColor=value;
			InitStyles();
		}
	}
	
	
	public static Color ShadowColor {
		get {
			return shadowColor;
		}
		set {
			shadowColor=value;
			InitStyles();
		}
	}
	
	#endregion
	
	#region METHODS
	/** Init interface */
	static private void Init () {
		
		// Inited is set before the work begins, so it is true even if a later step throws.
		Inited = true;
		// Get if banner enabled
		BannerShow = GetBannerFromFile ();
		
		// All buttons are square
		float minSize = Mathf.Min (Screen.width, Screen.height);
		// Example: on a 1024x768 screen the smaller side is 768, which gives 96-pixel buttons.
		_defaultButtonSizeX = minSize / 8.0f;
		_defaultButtonSizeY = minSize / 8.0f;
		
		// Init banner rectangle from screen size
		if (BannerShow) {
			_bannerSizeX =  Screen.width;
			// The banner is 50/320 of the smaller side: 768 gives 120, so bannerRect is (0, 648,
			// 1024, 120) along the bottom edge and FullScreen shrinks to 1024x648.
			_bannerSizeY = minSize*50.0f/320.0f;
			_bannerRect = new Rect (0,Screen.height - _bannerSizeY, _bannerSizeX,_bannerSizeY);
			fullScreen = new Rect (0,0,Screen.width,Screen.height - _bannerSizeY);
		} else {
			// Without a banner, the banner size fields and bannerRect keep their previous values.
			fullScreen = new Rect (0,0,Screen.width,Screen.height);
		}
		
		// Init styles for output
		InitStyles ();
		
		// Init textures dictionary and get textures from /Resources/Images/Interface/UI
		textures = new Dictionary<string, Texture2D> ();
		// A fresh dictionary on each run lets Reinit reload without hitting duplicate keys left
		// from earlier entries.
		LoadResources ();
	}
	
	static private void InitStyles () {
		// Minimal size of screen
		float minSize = Mathf.Min (Screen.width, Screen.height);
		
		// defaultStyle has no background or text color, so a control drawn with it shows only its
		// texture.
		defaultStyle = new GUIStyle ();
		
		// Init TextStyle for text
		TextStyle = new GUIStyle ();
		// With current font color
		TextStyle.normal.textColor = FontColor;
		// Bold font style
		TextStyle.fontStyle = FontStyle.Bold;
		// Text alignment - centered
		TextStyle.alignment = TextAnchor.MiddleCenter;
		// Text size from screen resolution
		TextStyle.fontSize = (int)(minSize / FontCoeff);
		
		// Matches TextStyle except for the color, so shadow and text lay out the same and only the
		// offset reveals the shadow.
		ShadowTextStyle = new GUIStyle ();
		// All is the same like text style, but with shadow font color
		ShadowTextStyle.fontStyle = FontStyle.Bold;
		ShadowTextStyle.alignment = TextAnchor.MiddleCenter;
		// Example: 768 / 12 gives 64-point bold text, truncated to an int.
		ShadowTextStyle.fontSize = (int)(minSize / FontCoeff);
		ShadowTextStyle.normal.textColor = ShadowColor;
		
		// Try to load user font from Assets/Resources/Fonts/
		if (UserFontName != string.Empty) {
			// A named user font takes priority. If it fails to load, the styles keep the default
			// font and the Korean font is not tried.
			Font userFont =  Resources.Load ("Fonts/"+UserFontName) as Font;
			// If font founded and loaded
			if (userFont != null) {
				// Set it to interface
				TextStyle.font = userFont;
				ShadowTextStyle.font = userFont;
				defaultStyle.font = userFont;
			}
		// если стандартный шрифт (Arial) не поддерживает текущий язык - ставим свой
		} else if (Localizator.defaultLanguage == SystemLanguage.Korean) {
			// Used only when no user font is named and Localizator.defaultLanguage is Korean.
			Font koreanFont =  Resources.Load ("Fonts/"+KoreanFontName) as Font;
			if (koreanFont != null) {
				TextStyle.font = koreanFont;
				ShadowTextStyle.font = koreanFont;
				defaultStyle.font = koreanFont;
			}
		}
	}
	
	static private bool GetBannerFromFile() {
		bool show;
		// Every failure is caught, logged and treated as no banner. A missing "banner" asset
		// leaves textAsset null, and text that bool.Parse rejects throws too. Parsing ignores
		// case.
		try {
			const string PATH_TO_FILE = "banner";
			TextAsset textAsset = Resources.Load(PATH_TO_FILE) as TextAsset;
			show = bool.Parse (textAsset.text);
		} catch {
			Debug.LogError ("Banner file not found");
			show = false;
		}
		return show;
	}
	
	/// <summary>
	/// Reads the "bundle" text asset into BundleID. On failure, BundleID keeps its previous value
	/// and a message is logged.
	/// </summary>
	static private void SetBundleFromFile () {
		try {
			const string PATH_TO_FILE = "bundle";
			TextAsset textAsset = Resources.Load(PATH_TO_FILE) as TextAsset;
			BundleID=textAsset.text;
		} catch {
			Debug.Log ("Can't read bundle id!");
		}
	}
	
	/** 
	 * Reinit interface data.
	 * Now this method can be useful for flash version to change banner visibility 
	 */
	public static void Reinit () {
		// Repeats every step of Init, including rebuilding the styles and reloading all textures.
		Init ();
	}
	
	/** 
	 * Загружает игровые текстуры  в Dictionary textures из ресурсов.
	 */
	static private void LoadResources() {
		// Получаем все текстуры из папки /Resources/Images/Interface/UI
		foreach (Object o in Resources.LoadAll("Images/Interface/UI")) {
			// Every asset in the folder is cast to Texture2D and keyed by its asset name. A
			// non-texture asset, or two assets with the same name, makes this throw and stops the
			// load.
			textures.Add(o.name, (Texture2D)o);
		}
	}
	
	/** Пользовательские методы для получения часто используемых элементов интерфейса. */
	
	/** 
	 * Возвращает все текстуры, название которых начинается с firstLetters.
	 */
	public static Texture2D[] GetTextures(string firstLetters) {
		// создаём List<Texture2D> для хранения текстур
		List<Texture2D> retVal = new List<Texture2D> ();
		
		// проходим по ключам dictionary, ключи все строкового типа
		foreach (string key in textures.Keys) {
			// если ключ начинается с firstLetters, добавляем его в retVal
			if (key.StartsWith(firstLetters)) {
				// Matches by prefix: an empty prefix returns every texture, no match returns an
				// empty array, and the order follows dictionary enumeration.
				retVal.Add (textures [key]);
			}
		}
		// преобразовываем retVal в массив и возвращаем
		return retVal.ToArray ();
	}
	
	/** 
	 * Возвращает Texture2D, соответсвующую имени  name.
	 */
	public static Texture2D GetTexture(string name) {
		// Throws KeyNotFoundException when no texture with that name was loaded.
		return textures [name];
	}
	
	/** 
	 * Проверяет, можно ли закрыть приложение на текущей платформе (не iOS).
	 */
	public static bool IsClosable() {
		// на iPhone закрытие запрещено
		return (Application.platform != RuntimePlatform.IPhonePlayer);
	}
	
	/** 
	 * Загружает сохранённые настройки.
	 */
	static public void LoadControlsSettings() {
		// A missing key defaults to 1, so accelerometer control stays on until a 0 is saved.
		if (PlayerPrefs.GetInt("UseAccelerometer", 1) == 0) {
			UseAccelerometer = false;
		} else {
			UseAccelerometer = true;
		}
	}
	
	/** 
	 * Возвращает Rect, смещённый относительно rect на ShadowShift вправо и вниз
	 */
	private static Rect GetShadowRect(Rect rect) {
		// The offset scales with the screen: ShadowShift 0.003 on 1024x768 moves the shadow about
		// 3.1 pixels right and 2.3 pixels down.
		return new Rect(rect.x + Interface.ShadowShift * Screen.width, rect.y + Interface.ShadowShift * Screen.height, rect.width, rect.height);
	}
	
	/** 
	 * Рисует текст с отбрасываемой тенью с заданным выравниванием.
	 */
	public static void ShadowLabel(Rect rect, string text, TextAnchor anchor) {
		// рассчитываем положение тени и текста
		Rect shadowRect = GetShadowRect(rect);
		
		// Copies of the shared styles carry the requested alignment, so ShadowTextStyle and
		// TextStyle keep their own.
		GUIStyle tempStyle = new GUIStyle (ShadowTextStyle);
		// Если нужно - переназначеем alignment
		tempStyle.alignment = anchor;
		// сначала выводим тень, затем текст
		GUI.Label (shadowRect, text, tempStyle);
		
		tempStyle = new GUIStyle (TextStyle);
		tempStyle.alignment = anchor;
		GUI.Label (rect, text, tempStyle);
	}
	
	/// <summary>
	/// Рисует текст с отбрасываемой тенью по центру
	/// </summary>
	/// <param name='rect'>
	/// Rect полного положения текста
	/// </param>
	/// <param name='text'>
	/// Выводимый текст
	/// </param>
	public static void ShadowLabel(Rect rect, string text) {
		// рассчитываем положение тени и текста
		GUI.Label (GetShadowRect(rect), text, ShadowTextStyle);
		// The text is drawn after its shadow, so it lies on top.
		GUI.Label (rect, text, TextStyle);
	}
	
	public static void ShadowLabel(Rect rect, string text, GUIStyle style, GUIStyle shadow_style) {
		// рассчитываем положение тени и текста
		GUI.Label (GetShadowRect(rect), text, shadow_style);
		// Same order as above, with styles supplied by the caller.
		GUI.Label (rect, text, style);
	}
	
	/// <summary>
	/// Рисует Button, состоящую из 3 частей текстур leftPart, rightPart, centerPart.
	/// </summary>
	/// <returns>
	/// True, если кнопка была нажата.
	/// </returns>
	public static bool DrawPartedButton (Rect centerRect, Texture2D leftPart, Texture2D rightPart, Texture2D centerPart, string text, float rightWidth) {
		// выводим левую часть, правую часть и основную часть
		GUI.DrawTexture (new Rect(centerRect.x-defaultButtonSizeX*1.5f, centerRect.y, defaultButtonSizeX*1.5f, centerRect.height), leftPart);
		// The left cap is 1.5 button widths wide and ends at centerRect.x. The right cap starts at
		// the center's right edge and is rightWidth wide. Example: 96-pixel buttons give a
		// 144-pixel left cap.
		GUI.DrawTexture (new Rect(centerRect.x+centerRect.width, centerRect.y, rightWidth, centerRect.height), rightPart);
		GUI.DrawTexture (centerRect, centerPart);
		// выводим тень для надписи
		Interface.ShadowLabel (centerRect, text);
		
		// создаём Rect полной части тектуры для кликабельности
		Rect buttonRect = new Rect(centerRect.x-defaultButtonSizeX*1.5f, centerRect.y, centerRect.width+defaultButtonSizeX*3, centerRect.height);
		// The invisible click area spans the center plus 1.5 button widths on each side, whatever
		// rightWidth is. It is drawn last so it receives the click.
		return GUI.Button (buttonRect, string.Empty, defaultStyle);
	}
	
	/// <summary>
	/// This is the simplest like GUI.RepeatButton control function for bug in standalone version.
	/// </summary>
	/// <returns>
	/// true if the user touches screen inside rect region, otherwise false
	/// </returns>
	public static bool RepeatButton (Rect rect, Texture2D texture) {
		// Обычная RepeatButton проверка
		if (GUI.RepeatButton(rect, texture, defaultStyle)) {
			return true;
		}
		// https://groups.google.com/a/unity3d.com/forum/?fromgroups=#!topic/unity-3d/JrOrW4L-v8A
		// Может самый простой вариант
		// Для всех touch, которые растут из точки, от x которой отсчитывается rect, ось y расстёт вниз, а в unity вверх
		foreach (Touch touch in Input.touches)  {
			if (touch.position.x >= rect.x && touch.position.x <= rect.x+rect.width) {
				// Touch y counts upward from the bottom while GUI rects count downward from the
				// top, so the rect's vertical span is flipped against Screen.height. Example:
				// with height 768, a rect at y 500 with height 100 accepts touch y from 168 to 268.
				if (touch.position.y >= Screen.height - rect.y-rect.height && touch.position.y <= Screen.height - rect.y) {
					return true;
				}
			}
		}
		// Reached only when neither the GUI control nor any touch hit the rect.
		return false;
	}
	
	/// <summary>
	/// Button with statics style
	/// </summary>
	/// <param name='rect'>
	/// Position on GUI
	/// </param>
	/// <param name='texture'>
	/// Texture
	/// </param>
	public static bool Button (Rect rect, Texture2D texture, bool onEnd = true) {
		// GUI.Button returns true on the frame the click completes inside rect, and defaultStyle
		// draws only the texture.
		return GUI.Button (rect, texture, defaultStyle);
	}
	#endregion
}
