using System;

using UnityEngine;
using UnityEngine.UI;

public partial class HelpCanvasScript
{
	public virtual void Start ()
	{
		// Sentence words scale with the screen, as the other labels do.
		fontSize = Screen.height / 30;
		((Text)hintButtonText1.GetComponent(typeof(Text))).text = defines.__(StringId.UNLOCK_HINT_1);
		((Text)hintButtonText2.GetComponent(typeof(Text))).text = defines.__(StringId.UNLOCK_HINT_2);
		
		// The price follows the label only once the store has given one.
		if(priceStr != string.Empty)
			((Text)buyButtonText.GetComponent(typeof(Text))).text = defines.__(StringId.BUY_CREDITS)+priceStr;
		else
			((Text)buyButtonText.GetComponent(typeof(Text))).text = defines.__(StringId.BUY_CREDITS_NO_PRICE);
	}
	
	/// <summary>
	/// For each hint the help holds: an unlocked one (flag 1) shows its sentence at once, any other
	/// shows its button. Hint 2 only exists where help2_sentences does.
	/// </summary>
	public virtual void SetupHints(string _id, int _levelIndex, bool hasHelp, HelpData _currentHelp, int help1Unlocked, int help2Unlocked)
	{
		if(_currentHelp.help1_sentences != null)
		{
			if(help1Unlocked == 1)
				DisplayHint1();
			else
				hintButton1.SetActive(true);
		}
		
		if(_currentHelp.help2_sentences != null)
		{
			if(help2Unlocked == 1)
				DisplayHint2();
			else
				hintButton2.SetActive(true);
		}
	}
	
	public virtual void DisplayHint1()
	{
		// Guard so repeated taps do not append the same sentence twice.
		if(help1_displayed == true)
			return;
			
		UnityScript.Lang.Array sentences = help.BuildHelpSentence(id,currentHelp,0);
		print(sentences);
		
		if(sentences.length == 0)
			return;
			
		hintButton1.SetActive(false);
			
		DisplaySentence(sentences,0);
		
		help1_displayed = true;
	}
	
	/// <summary>
	/// Lays the tokens from left to right where hint button index+1 stood, under mainPanel: words
	/// and punctuation as texts, bracketed tags such as [B1] as their icons. The panel is centred,
	/// so a line wraps as far from the right edge as the button stands from the left one.
	/// </summary>
	public virtual void DisplaySentence(UnityScript.Lang.Array sentences, int index)
	{
		GameObject hintButton = (index == 0) ? hintButton1 : hintButton2;
		float left = hintButton.transform.position.x;
		float right = Screen.width - left;
		float x = left;
		float y = hintButton.transform.position.y;
		int space = WidthOfText(" ", fontSize);
		
		for(int i = 0; i < sentences.length; i++)
		{
			string token = (string)sentences[i];
			bool isIcon = token.StartsWith("[") && token.EndsWith("]");
			// Icons are square, one font size wide.
			int width = isIcon ? fontSize : WidthOfText(token, fontSize);
			
			if(x + width > right && x > left)
			{
				x = left;
				y -= fontSize * 1.5f;
			}
			
			GameObject item = new GameObject(token);
			item.transform.SetParent(mainPanel.transform);
			item.transform.position = new Vector3(x, y, 0);
			
			if(isIcon)
			{
				item.AddComponent(typeof(Image));
				((Image)item.GetComponent(typeof(Image))).sprite = AssetLoader.LoadSprite("help_"+token.Trim('[', ']').ToLower());
			}
			else
			{
				item.AddComponent(typeof(Text));
				((Text)item.GetComponent(typeof(Text))).text = token;
				((Text)item.GetComponent(typeof(Text))).font = font;
				((Text)item.GetComponent(typeof(Text))).fontSize = fontSize;
			}
			
			x += width + space;
		}
	}
}
