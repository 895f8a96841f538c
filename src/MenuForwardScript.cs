/*
 * Mirrors the back button on the right: loads the forward-arrow texture, sizes the GUITexture to
 * it, places it in the bottom-right margin and forwards OnTouchHandler to the menu's Forward.
 */
using UnityEngine;

[System.Serializable]
public class MenuForwardScript : MonoBehaviour
{
	public MobileMenuScript menu;
	public Defines defines;

	public MenuForwardScript ()
	{
	}

	public virtual void Start ()
	{
		var image = (GUITexture)this.gameObject.GetComponent (typeof(GUITexture));
		var tex = AssetLoader.LoadTexture ("ui_next");
		image.GetComponent<GUITexture> ().texture = tex;
		var inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.width = tex.width;
		image.GetComponent<GUITexture> ().pixelInset = inset;
		inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.height = tex.height;
		image.GetComponent<GUITexture> ().pixelInset = inset;
		float screenW = Screen.width;
		float borderW = (screenW - defines.GetBoardWidth ()) / 2;
		float menuItemW = (borderW - tex.width) / 2;
		float centerX = menuItemW / screenW;
		float guiTexW = tex.width;
		guiTexW /= Screen.width;
		// Right-side placement is 1 minus the texture's width fraction minus the padding fraction,
		// e.g. screen 1024, board 768 and texture 64 give 1 - 0.0625 - 0.03125 = 0.90625.
		float positionX = 1 - guiTexW - centerX;
		var position = this.gameObject.transform.position;
		position.x = positionX;
		gameObject.transform.position = position;
		// The vertical offset reuses the width-based padding.
		float centerY = centerX;
		position = this.gameObject.transform.position;
		position.y = centerY;
		gameObject.transform.position = position;
	}

	public virtual void Update ()
	{
	}

	public virtual void OnTouchHandler ()
	{
		menu.Forward ();
	}

	public virtual void Main ()
	{
	}
}
