/*
 * Shows a stored message (default "Try again!") centered on screen, fades it in, holds it, fades
 * it out, then loads play_screen. Start builds the label and sets its alpha to zero; Update drives
 * a three-state machine through the state field and timer, changing only the alpha of the label's
 * material.
 */
using UnityEngine;

[System.Serializable]
public class MessageScript : MonoBehaviour
{
	public GameObject msgLabel;
	public float timer;
	public Font numberFont;
	public Defines defines;
	public msgTransitionState state = msgTransitionState.FadeIn;

	public virtual void Start ()
	{
		var message = PlayerPrefs.GetString ("Message", "Try again!");
		msgLabel = new GameObject();
		var position = msgLabel.transform.position;
		position.x = 0.5f;
		msgLabel.transform.position = position;
		position = msgLabel.transform.position;
		position.y = 0.5f;
		msgLabel.transform.position = position;
		msgLabel.AddComponent(typeof(GUIText));
		msgLabel.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		msgLabel.GetComponent<GUIText>().alignment = TextAlignment.Center;
		msgLabel.GetComponent<GUIText>().color = Color.black;
		msgLabel.GetComponent<GUIText>().text = message;
		// Font size tracks screen height, e.g. 768 pixels gives 38 because integer division
		// happens before rounding; on iPad height/22 is used instead.
		msgLabel.GetComponent<GUIText>().fontSize = Mathf.RoundToInt(Screen.height / 20);
		msgLabel.GetComponent<GUIText>().font = numberFont;
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			var type = iOSHelper.GetiOSDeviceType ();
			if(type == iOSDeviceType.iPad)
				msgLabel.GetComponent<GUIText>().fontSize = Mathf.RoundToInt(Screen.height / 22);
		}
		int startAlpha = 0;
		var labelText = msgLabel.GetComponent<GUIText>();
		var labelMaterial = labelText.material;
		var labelColor = labelMaterial.color;

		labelColor.a = startAlpha;
		msgLabel.GetComponent<GUIText>().material.color = labelColor;
		state = msgTransitionState.FadeIn;
		// Hold time in seconds for the Wait state, counted down only after the fade-in finishes.
		timer = 3.0f;
	}

	public virtual void Update ()
	{
		if (state == msgTransitionState.FadeIn) {
			// Fades in at one alpha unit per second, so from zero it takes about a second; the
			// last step snaps alpha to exactly 1 rather than overshooting.
			var alpha = 1 * Time.deltaTime;
			if (msgLabel.GetComponent<GUIText>().material.color.a + alpha < 1.0f) {
				var labelText = msgLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;
				labelColor.a = labelText.material.color.a + alpha;
				msgLabel.GetComponent<GUIText>().material.color = labelColor;
			} else {
				int fullAlpha = 1;
				var labelText = msgLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;

				labelColor.a = fullAlpha;
				msgLabel.GetComponent<GUIText>().material.color = labelColor;
				state = msgTransitionState.Wait;
			}
		} else if (state == msgTransitionState.Wait) {
			timer -= Time.deltaTime;
			if (timer <= 0)
				state = msgTransitionState.FadeOut;
		} else if (state == msgTransitionState.FadeOut) {
			// Fading out at 1.5 per second takes about two-thirds of a second from full alpha;
			// once the next step would reach zero, alpha is set to 0 and play_screen loads.
			var alpha1 = 1.5f * Time.deltaTime;
			if (msgLabel.GetComponent<GUIText>().material.color.a - alpha1 > 0.0f) {
				var labelText = msgLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;
				labelColor.a = labelText.material.color.a - alpha1;
				msgLabel.GetComponent<GUIText>().material.color = labelColor;
			} else {
				int noAlpha = 0;
				var labelText = msgLabel.GetComponent<GUIText>();
				var labelMaterial = labelText.material;
				var labelColor = labelMaterial.color;

				labelColor.a = noAlpha;
				msgLabel.GetComponent<GUIText>().material.color = labelColor;
				Application.LoadLevel ("play_screen");
			}
		}
	}

	public virtual void Main ()
	{
	}
}
