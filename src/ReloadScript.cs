/*
 * Runs the reload button: Start loads its texture and places it in the top-left margin beside the
 * board, and a relayed touch plays a sound, starts a white flash and asks Globals to reload the
 * level. StartFlash shows the white overlay at zero alpha and sets flashing; each Update then
 * moves its color toward opaque white until alpha reaches 0.7, when the overlay is hidden again.
 */
using UnityEngine;

[System.Serializable]
public class ReloadScript : MonoBehaviour
{
	public Globals globals;
	public Defines defines;
	public bool flashing;
	public GameObject whiteScreen;
	public AudioClip audioClip;

	public ReloadScript ()
	{
	}

	public virtual void Start ()
	{
		var image = (GUITexture)this.gameObject.GetComponent (typeof(GUITexture));
		var tex = AssetLoader.LoadTexture ("ui_reload");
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
		float texHeight = tex.height;
		texHeight /= Screen.height;
		var position = this.gameObject.transform.position;
		position.x = centerX;
		gameObject.transform.position = position;
		// Top placement is one minus the padding minus the texture's height fraction, e.g. padding
		// 0.03125 and a 64-pixel texture on a 768-pixel screen give about 0.885.
		float centerY = 1 - centerX - texHeight;
		position = this.gameObject.transform.position;
		position.y = centerY;
		gameObject.transform.position = position;
		gameObject.GetComponent<AudioSource>().volume = 0.75f;
		whiteScreen.GetComponent<GUITexture>().enabled = false;
	}

	public virtual void Update ()
	{
		if (flashing)
			Flash ();
	}

	public virtual void UpdateColor ()
	{
		// Lerp by 5 times deltaTime closes that share of the gap each frame, about 8% at 60 fps,
		// so alpha approaches 1 but the 0.7 cut-off ends the flash first.
		whiteScreen.GetComponent<GUITexture>().color = Color.Lerp (whiteScreen.GetComponent<GUITexture>().color, Color.white, 5.0f * Time.deltaTime);
	}

	public virtual void Flash ()
	{
		UpdateColor ();
		if (whiteScreen.GetComponent<GUITexture>().color.a >= 0.7f) {
			whiteScreen.GetComponent<GUITexture>().color = Color.white;
			whiteScreen.GetComponent<GUITexture>().enabled = false;
			flashing = false;
		}
	}

	public virtual void StartFlash ()
	{
		whiteScreen.GetComponent<GUITexture>().color = Color.clear;
		int startAlpha = 0;
		var screenTexture = whiteScreen.GetComponent<GUITexture>();
		var color = screenTexture.color;

		color.a = startAlpha;
		whiteScreen.GetComponent<GUITexture>().color = color;
		whiteScreen.GetComponent<GUITexture>().enabled = true;
		flashing = true;
	}

	public virtual void Reload ()
	{
		gameObject.GetComponent<AudioSource>().clip = audioClip;
		gameObject.GetComponent<AudioSource>().Play();
		StartFlash ();
		globals.ReloadLevel ();
	}

	public virtual void OnTouchHandler ()
	{
		Reload ();
	}

	public virtual void Main ()
	{
	}
}
