/*
 * Sets up a "previous" button as a GUITexture sized to its image and centred horizontally in the
 * gap left of the board. A touch steps the saved CurrentLevel back by one and returns to the menu.
 */
using UnityEngine;

[System.Serializable]
public class BackScript : MonoBehaviour {
	public Globals globals;
	public Defines defines;

	// Use this for initialization
	void Start () {
		GUITexture gt = (GUITexture)gameObject.GetComponent(typeof(GUITexture));
		Texture img = AssetLoader.LoadTexture("ui_previous");
		gt.GetComponent<GUITexture>().texture = img;
		
		int WIDTH = img.width; 
		Rect inset = gt.GetComponent<GUITexture>().pixelInset;
		inset.width = WIDTH;
		gt.GetComponent<GUITexture>().pixelInset = inset;
		int HEIGHT = img.height; 
		inset = gt.GetComponent<GUITexture>().pixelInset;
		inset.height = HEIGHT;
		gt.GetComponent<GUITexture>().pixelInset = inset;
		
		float device_width = Screen.width;
		// Example: with a 1024-pixel-wide screen and a 768-pixel board, the margin is 128. A
		// 64-pixel image then sits 32 pixels in, giving 32/1024 = 0.03125 as a viewport fraction.
		float board_left_margin = (device_width - defines.GetBoardWidth()) / 2;
		float button_left_margin = (board_left_margin - img.width) / 2;
		float padding_value = button_left_margin / device_width;
		
		float padding_value_x = padding_value;
		Vector3 position = transform.position;
		position.x = padding_value_x;
		transform.position = position;
		float padding_value_y = padding_value; // same as x
		position = transform.position;
		// The y value is the same fraction but of the screen height, so the pixel offset from the
		// bottom differs from the x offset unless the screen is square.
		position.y = padding_value_y;
		transform.position = position;
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void DoBack()
	{
		// At level 1 or below nothing happens, so the level never drops under 1 and the menu is
		// not opened.
		int n = PlayerPrefs.GetInt("CurrentLevel", 1);
		if (n > 1) {
			n -= 1;
			PlayerPrefs.SetInt("CurrentLevel", n);
			globals.BackToMenu();
		}
	}
	
	public void OnTouchHandler() {
		DoBack();
	}
}
