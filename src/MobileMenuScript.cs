/*
 * Runs the level-select screen on touch devices: a large centered number shows CurrentLevel from
 * PlayerPrefs, and the back and forward buttons step it between 1 and MaxLevel. The number fades
 * in, stays while touches can change it, then fades out and play_screen loads with the chosen
 * level stored. Each level change resets the hold timer, so the screen lingers while the player
 * browses, and the Back and Forward objects are looked up by name every time they are used.
 */
using UnityEngine;

[System.Serializable]
public class MobileMenuScript : MonoBehaviour
{
	public GameObject levelLabel;
	public float timer;
	public bool disableUI;
	/// <summary>
	/// Width in pixels of each side margin beside the board; Update also uses it as the side of the
	/// square corner touch zones.
	/// </summary>
	public int menuItemW;
	public Font numberFont;
	public Defines defines;
	public transitionState state = transitionState.FadeIn;

	public virtual void Start ()
	{
		var num = PlayerPrefs.GetInt ("CurrentLevel", 1);
		levelLabel = new GameObject();
		var position = levelLabel.transform.position;
		position.x = 0.5f;
		levelLabel.transform.position = position;
		position = levelLabel.transform.position;
		position.y = 0.5f;
		levelLabel.transform.position = position;
		levelLabel.AddComponent(typeof(GUIText));
		levelLabel.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		levelLabel.GetComponent<GUIText>().alignment = TextAlignment.Center;
		levelLabel.GetComponent<GUIText>().color = Color.black;
		levelLabel.GetComponent<GUIText>().text = string.Empty + num;
		levelLabel.GetComponent<GUIText>().fontSize = 170;
		levelLabel.GetComponent<GUIText>().font = numberFont;
		int startAlpha = 0;
		var labelText = levelLabel.GetComponent<GUIText>();
		var labelMaterial = labelText.material;
		var labelColor = labelMaterial.color;

		labelColor.a = startAlpha;
		levelLabel.GetComponent<GUIText>().material.color = labelColor;
		state = transitionState.FadeIn;
		timer = 0.7f;
		var width = Screen.width;
		// Integer margin, e.g. screen 1024 and board 768 give 128.
		menuItemW = (width - defines.GetBoardWidth()) / 2;
		UpdateButtons();
	}

	public virtual void Back ()
	{
		var num = PlayerPrefs.GetInt ("CurrentLevel", 1);
		// Lower bound 1: at level 1 nothing changes, but the buttons are still refreshed.
		if (num > 1) {
			num--;
			levelLabel.GetComponent<GUIText>().text = string.Empty + num;
			timer = 0.7f;
			PlayerPrefs.SetInt ("CurrentLevel", num);
		}
		UpdateButtons ();
	}

	public virtual void Forward ()
	{
		var num = PlayerPrefs.GetInt ("CurrentLevel", 1);
		var max = PlayerPrefs.GetInt ("MaxLevel", 1);
		if (num < max) {
			num++;
			levelLabel.GetComponent<GUIText>().text = string.Empty + num;
			// Restarting the 0.7-second hold keeps the screen open while the player browses
			// levels.
			timer = 0.7f;
			PlayerPrefs.SetInt ("CurrentLevel", num);
		}
		UpdateButtons ();
	}

	public virtual void UpdateButtons ()
	{
		var num = PlayerPrefs.GetInt ("CurrentLevel", 1);
		var max = PlayerPrefs.GetInt ("MaxLevel", 1);
		// Forward hides at MaxLevel and Back hides at level 1, so with MaxLevel 1 both are hidden.
		if (num == max)
			GameObject.Find("Forward").GetComponent<GUITexture>().enabled = false;
		else
			GameObject.Find("Forward").GetComponent<GUITexture>().enabled = true;

		if (num == 1)
			GameObject.Find("Back").GetComponent<GUITexture>().enabled = false;
		else
			GameObject.Find("Back").GetComponent<GUITexture>().enabled = true;
	}

	public virtual void Update ()
	{
		if (!disableUI) {
			var guiLayer = (GUILayer)Camera.main.GetComponent (typeof(GUILayer));
			// Only touches that ended count; the first one handled returns from Update, skipping
			// the fade logic for that frame.
			for (var i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended)) {
					GUIElement g = guiLayer.HitTest (Input.GetTouch (i).position);
					if (g != null) {
						g.SendMessage ("OnTouchHandler");
						return;
					} else {
						// Touches that miss every GUI element still reach a button if they land in
						// a bottom corner square of side menuItemW, e.g. within 128 by 128 pixels
						// at either lower corner.
						var touchPosX = Input.GetTouch (i).position.x;
						var touchPosY = Input.GetTouch (i).position.y;
						var width = Screen.width;
						var height = Screen.height;
						if (touchPosX <= menuItemW && touchPosY <= menuItemW) {
							GameObject.Find ("Back").SendMessage ("OnTouchHandler");
							return;
						} else if (touchPosX >= width - menuItemW && touchPosY <= menuItemW) {
							GameObject.Find ("Forward").SendMessage ("OnTouchHandler");
							return;
						}
					}
				}
			}
		}
		if (state == transitionState.FadeIn) {
			// Fades at 1.3 alpha per second in both directions, about 0.77 seconds per fade.
			var alpha = 1.3f * Time.deltaTime;
			if (levelLabel.GetComponent<GUIText>().material.color.a + alpha < 1.0f) {
				var labelText = levelLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;
				labelColor.a = labelText.material.color.a + alpha;
				levelLabel.GetComponent<GUIText>().material.color = labelColor;
			} else {
				int fullAlpha = 1;
				var labelText = levelLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;

				labelColor.a = fullAlpha;
				levelLabel.GetComponent<GUIText>().material.color = labelColor;
				state = transitionState.Wait;
			}
		} else if (state == transitionState.Wait) {
			timer -= Time.deltaTime;
			if (timer <= 0)
				state = transitionState.FadeOut;
		} else if (state == transitionState.FadeOut) {
			// Once fading out, input is ignored and both buttons stay hidden; nothing in this
			// class clears disableUI.
			disableUI = true;
			GameObject.Find("Forward").GetComponent<GUITexture>().enabled = false;
			GameObject.Find("Back").GetComponent<GUITexture>().enabled = false;
			var alpha1 = 1.3f * Time.deltaTime;
			if (levelLabel.GetComponent<GUIText>().material.color.a - alpha1 > 0.0f) {
				var labelText = levelLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;
				labelColor.a = labelText.material.color.a - alpha1;
				levelLabel.GetComponent<GUIText>().material.color = labelColor;
			} else {
				int noAlpha = 0;
				var labelText = levelLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;

				labelColor.a = noAlpha;
				levelLabel.GetComponent<GUIText>().material.color = labelColor;
				Application.LoadLevel ("play_screen");
			}
		}
	}

	public virtual void Main ()
	{
	}
}
