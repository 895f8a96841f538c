/*
 * Centers the logo texture on screen once in Start and sizes it so its height is at most 65% of
 * the screen height, keeping its aspect ratio.
 */
using UnityEngine;

[System.Serializable]
public class LogoScript : MonoBehaviour
{
	public LogoScript ()
	{
	}

	public virtual void Start ()
	{
		float centerX = 0.5f;
		var position = this.gameObject.transform.position;
		position.x = centerX;
		gameObject.transform.position = position;
		float centerY = 0.5f;
		position = this.gameObject.transform.position;
		position.y = centerY;
		gameObject.transform.position = position;
		var image = (GUITexture)this.gameObject.GetComponent (typeof(GUITexture));
		var tex = AssetLoader.LoadTexture ("logo");
		image.GetComponent<GUITexture> ().texture = tex;
		float texWidth = tex.width;
		float texHeight = tex.height;
		float aspectRatio = texWidth / texHeight;
		float screenH = Screen.height;
		// Only shrinks, never enlarges: on a 1000-pixel-high screen a texture 400 wide and 800
		// tall (ratio 0.5) becomes 650 tall and 325 wide.
		if (texHeight > 0.65f * screenH) {
			texHeight = 0.65f * screenH;
			texWidth = texHeight * aspectRatio;
		}
		// Negative half-size offsets put the texture's middle at the (0.5, 0.5) viewport position
		// set above.
		var inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.x = -texWidth / 2;
		image.GetComponent<GUITexture> ().pixelInset = inset;
		inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.y = -texHeight / 2;
		image.GetComponent<GUITexture> ().pixelInset = inset;
		inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.width = texWidth;
		image.GetComponent<GUITexture> ().pixelInset = inset;
		inset = image.GetComponent<GUITexture> ().pixelInset;
		inset.height = texHeight;
		image.GetComponent<GUITexture> ().pixelInset = inset;
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
