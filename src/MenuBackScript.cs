/*
 * Loads the back-arrow texture, sizes the GUITexture to it and places it in the bottom-left corner
 * of the margin left of the board; a touch relayed as OnTouchHandler calls the menu's Back.
 */
using UnityEngine;

[System.Serializable]
public class MenuBackScript : MonoBehaviour
{
	public MobileMenuScript menu;
	public Defines defines;

	public MenuBackScript ()
	{
	}

	public virtual void Start ()
	{
		var image = (GUITexture)this.gameObject.GetComponent (typeof(GUITexture));
		var tex = AssetLoader.LoadTexture ("ui_previous");
		image.GetComponent<GUITexture> ().texture = tex;
		var inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.width = tex.width;
		image.GetComponent<GUITexture> ().pixelInset = inset;
		inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.height = tex.height;
		image.GetComponent<GUITexture> ().pixelInset = inset;
		float screenW = Screen.width;
		// Margin math: screen 1024 and board 768 give a border of 128; a 64-pixel texture gets 32
		// pixels of padding, so x and y are both 32/1024 of the screen width.
		float borderW = (screenW - defines.GetBoardWidth ()) / 2;
		float menuItemW = (borderW - tex.width) / 2;
		float centerX = menuItemW / screenW;
		var position = this.gameObject.transform.position;
		position.x = centerX;
		gameObject.transform.position = position;
		float centerY = menuItemW / screenW;
		position = this.gameObject.transform.position;
		position.y = centerY;
		gameObject.transform.position = position;
	}

	public virtual void Update ()
	{
	}

	public virtual void OnTouchHandler ()
	{
		menu.Back ();
	}

	public virtual void Main ()
	{
	}
}
