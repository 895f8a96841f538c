/*
 * Builds an end-of-game screen in Start: three centred black labels (a congratulation line, a
 * subtitle holding the player's total play time from PlayerPrefs, and a body text), plus a share
 * button with its caption and a skip label along the bottom. Positions are viewport fractions, so
 * x 0.5 is the screen centre and y 0.1 is near the bottom, and most font sizes scale with screen
 * height. Update passes each ended touch to the first GUI element under it as an OnTouchHandler
 * message. The two coroutines log the share outcome, reset the stored level to 1 and load
 * play_screen after a delay.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EndScene : MonoBehaviour
{
	public GameObject congratsLabel;
	public GameObject subtitleLabel;
	public GameObject detailsLabel;
	public GameObject label;
	public GameObject facebookButton;
	public GameObject facebookLabel;
	public GameObject skipLabel;
	
	
	public Defines defines;
	public UnityEngine.Font font;
	public RetryDialogScript dialog;
	public GoogleAnalyticsV4 googleAnalytics;

	
    public virtual void Start()
    {
		Debug.Log("End Scene Start");
		googleAnalytics.LogScreen("FacebookShare");
		
		
		// Font sizes are fractions of screen height, so a 1080-pixel-high screen gives congrats
		// 108, subtitle 67 (1080/16 = 67.5, truncated) and body text 54.
		float sh = Screen.height;
		int congratsSize = (int)(sh/10);
		int subtitleSize = (int)(sh/16);
		int textSize = (int)(sh/20);
		
		// A new GameObject replaces whatever the inspector assigned to this field; the same holds
		// for subtitleLabel and detailsLabel below.
		congratsLabel = new GameObject();
		congratsLabel.transform.position = new Vector3(0.5f, congratsLabel.transform.position.y, congratsLabel.transform.position.z);
		congratsLabel.transform.position = new Vector3(congratsLabel.transform.position.x, 0.9f, congratsLabel.transform.position.z);
		congratsLabel.AddComponent(typeof(GUIText));
		congratsLabel.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		congratsLabel.GetComponent<GUIText>().alignment = TextAlignment.Center;
		congratsLabel.GetComponent<GUIText>().color = Color.black;
		congratsLabel.GetComponent<GUIText>().text = defines.__(StringId.CONGRATS);
		congratsLabel.GetComponent<GUIText>().fontSize = congratsSize;
		congratsLabel.GetComponent<GUIText>().font = font;
		
		subtitleLabel = new GameObject();
		subtitleLabel.transform.position = new Vector3(0.5f, subtitleLabel.transform.position.y, subtitleLabel.transform.position.z);
		subtitleLabel.transform.position = new Vector3(subtitleLabel.transform.position.x, 0.78f, subtitleLabel.transform.position.z);
		subtitleLabel.AddComponent(typeof(GUIText));
		
		
		string text = defines.__(StringId.CONGRATS_SUBTITLE);
		// Play time is in seconds and defaults to 0 when the key is absent, which shows as 0
		// seconds.
		float totalPlayTime = PlayerPrefs.GetFloat("TotalGameTime", 0);
		Debug.Log("EndScene : TotalPlayTime = " + totalPlayTime);
		// Time is floored to whole seconds, then shown in one of three forms: under 60 as seconds
		// (45.7 gives 45), under 3600 as whole minutes only (150 gives 2), otherwise as hours plus
		// zero-padded minutes (3725 gives hours 1, minutes 2, shown as 1h02).
		double time = Mathf.Floor(totalPlayTime);
		string timeText = string.Empty;
		if (time < 60)
		{
			timeText = string.Format("{0} " + defines.__(StringId.SECONDS), Mathf.Floor((float) time));	
		}
		else if (time < 3600)
		{
			float value = Mathf.Floor((float) (time / 60));
			timeText = string.Format("{0} " + defines.__(StringId.MINUTES), value);
		}
		else
		{
			float hours = Mathf.Floor((float) (time / 3600));
			float minutes = Mathf.Floor((float) ((time - (hours * 3600)) / 60));
			timeText = string.Format("{0}h{1}", hours ,minutes >= 10 ? (object) minutes : "0" + minutes);
		}
		// Replace swaps every literal {0} in the localized subtitle for the time text.
		text = text.Replace("{0}", timeText);
		
		subtitleLabel.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		subtitleLabel.GetComponent<GUIText>().alignment = TextAlignment.Center;
		subtitleLabel.GetComponent<GUIText>().color = Color.black;
		subtitleLabel.GetComponent<GUIText>().text = text;
		subtitleLabel.GetComponent<GUIText>().fontSize = subtitleSize;
		subtitleLabel.GetComponent<GUIText>().font = font;
		
		detailsLabel = new GameObject();
		detailsLabel.transform.position = new Vector3(0.5f, detailsLabel.transform.position.y, detailsLabel.transform.position.z);
		detailsLabel.transform.position = new Vector3(detailsLabel.transform.position.x, 0.5f, detailsLabel.transform.position.z);
		detailsLabel.AddComponent(typeof(GUIText));
		detailsLabel.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		detailsLabel.GetComponent<GUIText>().alignment = TextAlignment.Center;
		detailsLabel.GetComponent<GUIText>().color = Color.black;
		detailsLabel.GetComponent<GUIText>().text = defines.__(StringId.CONGRATS_BODY);
		detailsLabel.GetComponent<GUIText>().fontSize = textSize;
		detailsLabel.GetComponent<GUIText>().font = font;
		
		
		// facebookButton, facebookLabel and skipLabel are not created here, so they must be
		// assigned before Start runs, and the button must already carry a GUITexture.
		facebookButton.transform.position = new Vector3(0.5f, facebookButton.transform.position.y, facebookButton.transform.position.z);
		facebookButton.transform.position = new Vector3(facebookButton.transform.position.x, 0.1f, facebookButton.transform.position.z);
		GUITexture yesButton = (GUITexture)facebookButton.GetComponent(typeof(GUITexture));
		Texture fbTexture = AssetLoader.LoadTexture("facebook");
		yesButton.GetComponent<GUITexture>().texture = fbTexture;
		
		// The button is capped at 35% of screen width, keeping its aspect ratio: a 600x200 texture
		// on a 1280-wide screen is limited to 448 wide and 448/3 ≈ 149.3 high.
		float buttonWidth = fbTexture.width;
		float buttonHeight = fbTexture.height;
		float ratioButton = buttonWidth / buttonHeight;
		float width = Screen.width;
		// check for buttons wider than 35% of Screen
		if (buttonWidth > (0.35f * width))
		{
			buttonWidth = 0.35f * width;
			buttonHeight = buttonWidth / ratioButton;
		}
			
		// Negative half-size offsets centre the texture on the transform position instead of
		// placing its corner there.
		Rect inset = yesButton.GetComponent<GUITexture>().pixelInset;
		inset.x = -buttonWidth / 2;
		inset.y = -buttonHeight / 2;
		inset.width = buttonWidth;
		inset.height = buttonHeight;
		yesButton.GetComponent<GUITexture>().pixelInset = inset;
		
		float posXYes = facebookButton.transform.position.x;
		float buttonWidthRatio = buttonWidth / Screen.width;
		
		
		facebookLabel.transform.position = new Vector3(0.4f, facebookLabel.transform.position.y, facebookLabel.transform.position.z);
		facebookLabel.transform.position = new Vector3(facebookLabel.transform.position.x, 0.1f, facebookLabel.transform.position.z);
		facebookLabel.AddComponent(typeof(GUIText));
		facebookLabel.GetComponent<GUIText>().anchor = TextAnchor.MiddleLeft;
		facebookLabel.GetComponent<GUIText>().alignment = TextAlignment.Left;
		facebookLabel.GetComponent<GUIText>().color = Color.white;
		facebookLabel.GetComponent<GUIText>().text = defines.__(StringId.SHARE_BUTTON);
		facebookLabel.GetComponent<GUIText>().fontSize = textSize;
		facebookLabel.GetComponent<GUIText>().font = font;
		
		// The rendered width is read only after text, font and size are set, because it depends on
		// all three.
		float textWidth = facebookLabel.GetComponent<GUIText>().GetScreenRect().width;
		float labelPxWidthPercent = textWidth / Screen.width;
		
		// The left-anchored caption goes inside the button: start at the button's left edge, step
		// in 5% of the button width, then half the width the caption leaves free. A button 0.35
		// wide at 0.5 with a 0.15-wide caption gives 0.5 - 0.175 + 0.0175 + 0.1 = 0.4425.
		float posXLabel= posXYes - (buttonWidthRatio / 2) + (0.05f * buttonWidthRatio) + ((buttonWidthRatio - labelPxWidthPercent) /2);
		facebookLabel.transform.position = new Vector3(posXLabel, facebookLabel.transform.position.y, facebookLabel.transform.position.z);
		
		
		skipLabel.transform.position = new Vector3(0.93f, skipLabel.transform.position.y, skipLabel.transform.position.z);
		skipLabel.transform.position = new Vector3(skipLabel.transform.position.x, 0.1f, skipLabel.transform.position.z);
		skipLabel.AddComponent(typeof(GUIText));
		skipLabel.GetComponent<GUIText>().anchor = TextAnchor.MiddleCenter;
		skipLabel.GetComponent<GUIText>().alignment = TextAlignment.Center;
		skipLabel.GetComponent<GUIText>().color = Color.grey;
		skipLabel.GetComponent<GUIText>().text = defines.__(StringId.SKIP);
		// Unlike the other labels, the skip label uses a fixed size of 34 that does not scale with
		// screen height.
		skipLabel.GetComponent<GUIText>().fontSize = 34;
		skipLabel.GetComponent<GUIText>().font = font;
    }
	
	/// <summary>
	/// Resets the stored current level to 1, then waits one second before loading play_screen; it
	/// runs only when started as a coroutine.
	/// </summary>
	public virtual IEnumerator ShareCancelled()
	{
		googleAnalytics.LogEvent("FacebookShare","Cancelled", string.Empty, 0);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		yield return new WaitForSeconds (1);
		Application.LoadLevel("play_screen");
	}

	/// <summary>
	/// Shows the thanks message through the dialog's showDialog flag for 2.5 seconds, hides it,
	/// then loads play_screen.
	/// </summary>
	public virtual IEnumerator ShareSuccess()
	{
		googleAnalytics.LogEvent("FacebookShare","Success", string.Empty, 0);
		PlayerPrefs.SetInt("CurrentLevel", 1);
		dialog.message = defines.__(StringId.THANKS);
		dialog.showDialog = true;
		yield return new WaitForSeconds (2.5f);
		dialog.showDialog = false;
		Application.LoadLevel("play_screen");
	}
	
    		// Update is called once per frame
    public virtual void Update()
    {
		// Camera.main must carry a GUILayer. Only touches in their Ended phase count, and the loop
		// stops at the first one that hits an element, so at most one element gets OnTouchHandler
		// per frame.
		GUILayer guiLayer = (GUILayer) Camera.main.GetComponent(typeof(GUILayer));
        for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase.Equals(TouchPhase.Ended))
			{
	        	GUIElement goHit = guiLayer.HitTest(Input.GetTouch(i).position);
	        	if (goHit)
	        	{
	            	goHit.SendMessage("OnTouchHandler");
					break;
	        	}
			}
		}
    }
}
