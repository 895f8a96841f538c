/*
 * Places a help button texture at the screen corner beside the board when the scene starts, and on
 * touch opens the help panel through globals only once the saved level reaches 5. Start sizes the
 * GUITexture inset to the texture and positions the object in viewport fractions.
 */
using System;
using UnityEngine;

[Serializable]
public class HelpButtonScript : MonoBehaviour
{
	public Defines			defines;
	public Globals			globals;
	// Use this for initialization
	public virtual void Start ()
	{
		GUITexture guiTexture = (GUITexture)gameObject.GetComponent(typeof(GUITexture));
		Texture texture = AssetLoader.LoadTexture("ui_help");
		gameObject.GetComponent<GUITexture>().texture = texture;
		
		float width;
		
		// Rect is a struct, so each change is made on a copy and written back to pixelInset.
		Rect inset = guiTexture.GetComponent<GUITexture>().pixelInset;
		inset.width = texture.width;
		guiTexture.GetComponent<GUITexture>().pixelInset = inset;
		inset = guiTexture.GetComponent<GUITexture>().pixelInset;
		inset.height = texture.height;
		guiTexture.GetComponent<GUITexture>().pixelInset = inset;
		
		width = Screen.width;
		// With a 1000-pixel screen, a 600-pixel board and a 100-pixel texture, x is 200, the
		// margin 50, marginOrg 0.05 and textWidth 0.1, so position.x becomes 0.85.
		float x = (width - defines.GetBoardWidth()) /2;
		float boardVMargin = (x - texture.width)/2;
		
		float marginOrg = boardVMargin/width;
		
		float textWidth = texture.width;
		textWidth /= Screen.width;
		
		float textHeight = texture.height;
		textHeight/= Screen.height;
		
		Vector3 position = gameObject.transform.position;
		position.x = 1 - marginOrg - textWidth;
		gameObject.transform.position = position;
		position = gameObject.transform.position;
		position.y = 1 - marginOrg - textHeight;
		gameObject.transform.position = position;
	}
	
	// Update is called once per frame
	public virtual void Update () {}
	
	public virtual void ShowHelp()
	{
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);
		
		// Below 5, including the default of 1 when nothing is saved, a touch does nothing.
		if(currentLevel >= 5)
			globals.ShowHelp();
	}
	
	public virtual void OnTouchHandler()
	{
		ShowHelp();
	}
}
