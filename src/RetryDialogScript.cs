/*
 * Draws a full-width gray band over the middle third of the screen, with a centered white message,
 * while showDialog is set. A one-pixel texture and the GUI styles are static and created on first
 * use, so every instance shares them. The rect helper re-tints that shared texture before each
 * draw.
 */
using System;
using UnityEngine;

[Serializable]
public class RetryDialogScript : MonoBehaviour
{
	public bool showDialog;

	public Font label_font;

	public string message;

	[NonSerialized]
	private static Texture2D _staticRectTexture;

	[NonSerialized]
	private static GUIStyle _staticRectStyle;

	[NonSerialized]
	private static GUIStyle _staticLabelStyle;

	public static void GUIDrawRect(Rect position, Color color)
	{
		if (_staticRectTexture == null)
		{
			_staticRectTexture = new Texture2D(1, 1);
		}
		if (_staticRectStyle == null)
		{
			_staticRectStyle = new GUIStyle();
		}
		// The one shared pixel is recolored and uploaded on every call because the same texture
		// backs every rectangle drawn.
		_staticRectTexture.SetPixel(0, 0, color);
		_staticRectTexture.Apply();
		_staticRectStyle.normal.background = _staticRectTexture;
		GUI.Box(position, GUIContent.none, _staticRectStyle);
	}

	public virtual void Start()
	{
	}

	public virtual void OnGUI()
	{
		if (showDialog)
		{
			Rect position = default(Rect);
			position.Set(0f, Screen.height / 3, Screen.width, Screen.height / 3);
			GUIDrawRect(position, Color.gray);
			if (_staticLabelStyle == null)
			{
				_staticLabelStyle = new GUIStyle();
			}
			Rect position2 = default(Rect);
			position2.Set(0f, Screen.height / 3, Screen.width, Screen.height / 3);
			_staticLabelStyle.font = label_font;
			// Font size follows screen height: a 1080-pixel screen gives size 54, inside a band
			// that starts at y 360 and is 360 high.
			_staticLabelStyle.fontSize = Screen.height / 20;
			_staticLabelStyle.normal.textColor = Color.white;
			_staticLabelStyle.alignment = TextAnchor.MiddleCenter;
			GUI.Label(position2, message, _staticLabelStyle);
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
