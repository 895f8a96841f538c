/*
 * Shows the per-level help panel. ShowHelp stores the level and its HelpData, then shows a
 * no-hints message, a stuck message with a buy button, or the hints through SetupHints, and fades
 * the panel in over frames driven by Update. Credits and per-level unlock flags are kept in
 * PlayerPrefs under HelpCredits and Help1Unlocked_ or Help2Unlocked_ plus the level index.
 * Unlocking a hint on a level at or above indexPayingHints spends one credit. A purchase adds ten
 * credits and rebuilds the panel from the stored id, level and help.
 */
using System;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;


using SContext = SimpleJSON.JSON;
using SObject = SimpleJSON.JSONClass;
using SNode = SimpleJSON.JSONNode;

[Serializable]
public partial class HelpCanvasScript : MonoBehaviour
{
	public Defines	defines;
	public Globals	globals;
	
	public GoogleAnalyticsV4	googleAnalytics;
	
	public Canvas			canvas;
	public GameObject		mainPanel;
	public GameObject		whitePanel;
	public HelpScript		help;
	public Font				font;
	public GameObject		title;
	public GameObject		closeButton;
	public GameObject		divider;
	public GameObject		noHelpLabel;
	public GameObject		creditsLabel;
	public GameObject		buyButton;
	public GameObject		buyButtonText;
	public GameObject		hintButton1;
	public GameObject		hintButtonText1;
	public GameObject		hintButton2;
	public GameObject		hintButtonText2;
	public GameObject		inAppPurchase;
	
	/// <summary>
	/// True from ShowHelp until the fade-out ends or HideHelpNoAnim runs.
	/// </summary>
	private bool is_active = false;
	
	/// <summary>
	/// Update advances each flag that is set once per frame, and HideHelp will not start a fade-out
	/// while fadeIn is set.
	/// </summary>
	private bool fadeIn = false;
	private bool fadeOut = false;
	
	private bool help1_displayed = false;
	private bool help2_displayed = false;
	
	public int indexPayingHints = 10;	// Hints are not free if level index is at least this value.
	
	/// <summary>
	/// Kept from ShowHelp so PurchaseComplete and the unlock methods act on the same level later.
	/// </summary>
	private string id;
	private int levelIndex;
	private HelpData currentHelp;
	private int fontSize;
	
	static private string		priceStr = string.Empty;
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if(fadeIn) FadeIn();
		if(fadeOut) FadeOut();
	}
	
	public virtual bool IsActive()
	{
		return is_active;
	}
	
	public virtual void PurchaseComplete()
	{
		googleAnalytics.LogEvent("HelpCredits", "Buy", "Success", 10L);
		
		// Ten credits are added to the saved balance and the panel is rebuilt with hasHelp true,
		// so the hints become available.
		int credits = PlayerPrefs.GetInt("HelpCredits",0);
		credits += 10;
		PlayerPrefs.SetInt("HelpCredits",credits);
		((Text)creditsLabel.GetComponent(typeof(Text))).text = defines.__(StringId.CREDITS)+" "+credits;
		buyButton.SetActive(false);
		ShowHelp(id,levelIndex,true,currentHelp);
	}
	
	public virtual void ShowHelp(string _id,int _levelIndex, bool hasHelp, HelpData _currentHelp)
	{
		is_active = true;
		id = _id;
		levelIndex = _levelIndex;
		currentHelp = _currentHelp;
		((Text)title.GetComponent(typeof(Text))).text = defines.__(StringId.LEVEL)+" "+levelIndex;
		
		hintButton1.SetActive(false);
		hintButton2.SetActive(false);
		
		if(!hasHelp)
		{
			((Text)noHelpLabel.GetComponent(typeof(Text))).text = defines.__(StringId.NO_HINTS);
			noHelpLabel.SetActive(true);
			creditsLabel.SetActive(false);
			buyButton.SetActive(false);
		}
		else
		{
			noHelpLabel.SetActive(false);
			// CHECK CREDITS
			
			int credits = PlayerPrefs.GetInt("HelpCredits",0);
			creditsLabel.SetActive(true);
			// On free levels the label shows the free-help text, but the balance is still read for
			// the check below.
			if(levelIndex < indexPayingHints)
				((Text)creditsLabel.GetComponent(typeof(Text))).text = defines.__(StringId.FREE_HELP);
			else
				((Text)creditsLabel.GetComponent(typeof(Text))).text = defines.__(StringId.CREDITS)+" "+credits;
		
			int is_help1_unlocked = PlayerPrefs.GetInt("Help1Unlocked_"+levelIndex,0);
			int is_help2_unlocked = PlayerPrefs.GetInt("Help2Unlocked_"+levelIndex,0);
			
			// With no credits on a paying level, the stuck message replaces the hints if neither
			// was unlocked before, while hints already unlocked are still set up. The buy button
			// shows in both cases.
			if(credits == 0 && levelIndex >= indexPayingHints)
			{
				if(is_help1_unlocked == 0 && is_help2_unlocked == 0)
				{
					noHelpLabel.SetActive(true);
					((Text)noHelpLabel.GetComponent(typeof(Text))).text = defines.__(StringId.STUCK);
				}
				else
					SetupHints(id, levelIndex, hasHelp, currentHelp, is_help1_unlocked, is_help2_unlocked);
				buyButton.SetActive(true);
			}
			else
			{
				buyButton.SetActive(false);
				SetupHints(id, levelIndex, hasHelp, currentHelp, is_help1_unlocked, is_help2_unlocked);
			}
		}
		mainPanel.SetActive(true);
		
		mainPanel.GetComponent<CanvasGroup>().alpha = 0.0f;
		
		fadeIn = true;
	}
	
	/// <summary>
	/// Sums each character's horizontal advance at the given size. RequestCharactersInTexture runs
	/// first so that GetCharacterInfo finds the glyphs. An empty message gives 0.
	/// </summary>
	public virtual int WidthOfText(string message, int _fontSize)
	{
		int width = 0;
		CharacterInfo character = new CharacterInfo();
		
		
		font.RequestCharactersInTexture(message,_fontSize);
		 
		for (int idx= 0; idx < message.Length; ++idx) {
		  font.GetCharacterInfo(message[idx], out character, _fontSize);
		  width += character.advance;          
		}
		
		return width;
	}
	
	public virtual void DisplayHint2()
	{
		// Once help2_displayed is set, further calls do nothing.
		if(help2_displayed == true)
			return;
			
		UnityScript.Lang.Array sentences = help.BuildHelpSentence(id,currentHelp,1);
		print(sentences);
		
		if(sentences.length == 0)
			return;
			
		hintButton2.SetActive(false);
			
		DisplaySentence(sentences,1);
		
		help2_displayed = true;
	}
	
	public virtual void UnlockHint1()
	{
		// An already unlocked hint returns at once, so a credit is never spent twice for the same
		// level and hint.
		int is_help1_unlocked = PlayerPrefs.GetInt("Help1Unlocked_"+levelIndex,0);
		if(is_help1_unlocked == 1)
			return;
			
		int credits = PlayerPrefs.GetInt("HelpCredits",0);
		// Free levels pass this check even with zero credits.
		if(credits == 0 && levelIndex >= indexPayingHints)
			return;
		
		googleAnalytics.LogEvent("Help", "Unlock", "Hint1", 0L);
		
		DisplayHint1();
		
		// Example: level 12 with 1 credit shows the hint, saves 0 credits, updates the label and
		// shows the buy button.
		if(levelIndex >= indexPayingHints)
		{
			credits--;
			PlayerPrefs.SetInt("HelpCredits",credits);
			((Text)creditsLabel.GetComponent(typeof(Text))).text = defines.__(StringId.CREDITS)+" "+credits;
			if(credits == 0)
				buyButton.SetActive(true);
		}
		
		PlayerPrefs.SetInt("Help1Unlocked_"+levelIndex,1);
	}
	
	public virtual void UnlockHint2()
	{
		// Follows the same rules as UnlockHint1, keyed on Help2Unlocked_.
		int is_help2_unlocked = PlayerPrefs.GetInt("Help2Unlocked_"+levelIndex,0);
		if(is_help2_unlocked == 1)
			return;
			
		int credits = PlayerPrefs.GetInt("HelpCredits",0);
		if(credits == 0 && levelIndex >= indexPayingHints)
			return;
		
		googleAnalytics.LogEvent("Help", "Unlock", "Hint2", 0L);
		
		DisplayHint2();
		
		if(levelIndex >= indexPayingHints)
		{
			credits--;
			PlayerPrefs.SetInt("HelpCredits",credits);
			((Text)creditsLabel.GetComponent(typeof(Text))).text = defines.__(StringId.CREDITS)+" "+credits;
			if(credits == 0)
				buyButton.SetActive(true);
		}
		
		PlayerPrefs.SetInt("Help2Unlocked_"+levelIndex,1);
	}
	
	public virtual void FadeIn()
	{
		// Alpha rises by 6 per second. At 60 frames per second that is 0.1 per frame, so it
		// reaches 0.9 after 9 frames, passes 0.85 and snaps to 1 on the next frame.
		if(mainPanel.GetComponent<CanvasGroup>().alpha < 0.85f)
			mainPanel.GetComponent<CanvasGroup>().alpha += 6*Time.deltaTime;
		else
		{
			mainPanel.GetComponent<CanvasGroup>().alpha = 1.0f;
			fadeIn = false;
		}
	}
	
	public virtual void FadeOut()
	{
		// Mirrors FadeIn downwards. Once alpha is below 0.15 the panel is deactivated and marked
		// inactive.
		if(mainPanel.GetComponent<CanvasGroup>().alpha > 0.15f)
			mainPanel.GetComponent<CanvasGroup>().alpha -= 6*Time.deltaTime;
		else
		{
			mainPanel.GetComponent<CanvasGroup>().alpha = 0.0f;
			fadeOut = false;
			mainPanel.SetActive(false);
			
			is_active = false;
		}
	}
	
	public virtual void HideHelp()
	{
		if(fadeIn)
			return;
			
		mainPanel.GetComponent<CanvasGroup>().alpha = 1.0f;
		
		fadeOut = true;
		
		// RECREDIT BONUS NUMBERS IF TUTORIAL HELP _1 DISPLAYED
		int is_tutorial_help1_shown = PlayerPrefs.GetInt("Help1Unlocked_"+levelIndex,0);
		if(help1_displayed || is_tutorial_help1_shown != 0)
			globals.ShowBonusNumbers();
	}
	
	public virtual void HideHelpNoAnim()
	{
		// Closes at once and clears both fade flags so that Update leaves the hidden panel alone.
		mainPanel.SetActive(false);
		is_active = false;
		fadeIn = false;
		fadeOut = false;
	}
}
