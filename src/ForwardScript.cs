/*
 * Sizes a forward button to its texture and places it in the right-hand margin beside the board.
 * When it is touched, the stored current level goes up by one if it is below the stored maximum,
 * and then play returns to the menu.
 */
using UnityEngine;

[System.Serializable]
public class ForwardScript : MonoBehaviour 
{
	public Globals globals;
	public Defines defines;

	// Use this for initialization
	public virtual void Start ()
	{
		GUITexture forwardTexture = (GUITexture)this.gameObject.GetComponent(typeof(GUITexture));
		
		Texture buttonTexture = AssetLoader.LoadTexture("ui_next");
		forwardTexture.GetComponent<GUITexture>().texture = buttonTexture;
		
		int width = buttonTexture.width;
		Rect widthInset = forwardTexture.GetComponent<GUITexture>().pixelInset;
		widthInset.width = width;
		forwardTexture.GetComponent<GUITexture>().pixelInset = widthInset;
		int height = buttonTexture.height;
		Rect heightInset = forwardTexture.GetComponent<GUITexture>().pixelInset;
		heightInset.height = height;
		forwardTexture.GetComponent<GUITexture>().pixelInset = heightInset;
		
		float screenWidth = Screen.width;
		float boardWidth = defines.GetBoardWidth();
		// With a 1280-wide screen, an 800-wide board and a 100-wide texture, the margin is 240,
		// posX is 70, and x = 1 - 0.078 - 0.055 ≈ 0.867.
		float remaining = (screenWidth - boardWidth)/2;
		float sizeImage = remaining - buttonTexture.width;
		float posX = sizeImage/2;
		float posXImagePreRatio = posX / screenWidth;
		float pxWidth = buttonTexture.width;
		float pxWidthRatio = pxWidth / Screen.width;
		
		float posXImage = 1-pxWidthRatio-posXImagePreRatio;
		this.gameObject.transform.position = new Vector3(posXImage, this.gameObject.transform.position.y, this.gameObject.transform.position.z);
		
		float posY = posX;
		float posYImage = posY / Screen.width;
		
		this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, posYImage, this.gameObject.transform.position.z);
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
	
	public virtual void DoForward()
	{
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
		int maxLevel = PlayerPrefs.GetInt("MaxLevel", 1);
		// Nothing happens once the current level reaches MaxLevel; both keys default to 1, so
		// without saved progress the button does nothing.
		if (currentLevel < maxLevel)
		{
			currentLevel++;
			PlayerPrefs.SetInt("CurrentLevel", currentLevel);
			globals.BackToMenu();
		}
	}
	
	public virtual void OnTouchHandler ()
	{
		DoForward();
	}
}
