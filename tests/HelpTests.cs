/*
 * Checks the help panel on the play screen: which message or hint buttons it shows for a given
 * level and credit count, and how unlocking spends the HelpCredits pref and sets
 * Help{n}Unlocked_{level}. It also covers the purchase flow through the in-app store and how a
 * level's help file becomes a token list. In these runs level 5 has free hints, level 6 has none
 * and level 10 is paid.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelpTests
{
	/// <summary>
	/// Returns null when no object has that name, so callers can assert that an element is absent.
	/// An object that does exist is expected to carry a Text.
	/// </summary>
	private static string UI(string name)
	{
		return GameObject.Find(name)?.GetComponent<Text>().text;
	}

	[Fact]
	public void HelpPanel_ShowsTheFreeHintsOfTheLevelAndTheBonusNumbersOnClosing()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1", "tap HelpButton", "wait 0.5");
		Assert.Equal("Level 5", UI("Title"));
		Assert.Equal("* Hints are free for this level, use them!", UI("Credits Label"));
		// On this free level each unlock shows its hint and removes its button. The [B3] image
		// takes the run's asset suffix.
		run.Do("click Unlock hint #1", "click Unlock hint #2");
		Assert.Equal("Take", UI("Take"));
		Assert.Equal("x2", UI("x2"));
		Assert.Equal("help_b3@2x~ipad", GameObject.Find("[B3]").GetComponent<Image>().sprite.name);
		Assert.Null(GameObject.Find("Hint Button 1"));
		// Closing turns on the bonus number labels, and the two unlocks cost no credit.
		run.Do("click X", "wait 0.5");
		Assert.False(GameRun.Get<HelpCanvasScript>("Help Canvas").IsActive());
		Assert.True(GameRun.Get<BonusBehavior>("Bonus1").label.GetComponent<GUIText>().enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("HelpCredits"));
		// HideHelpNoAnim closes the panel at once, with no wait before IsActive is checked.
		run.Do("tap HelpButton", "wait 0.5");
		GameRun.Get<HelpCanvasScript>("Help Canvas").HideHelpNoAnim();
		Assert.False(GameRun.Get<HelpCanvasScript>("Help Canvas").IsActive());
	}

	[Fact]
	public void BuyingCredits_TheStoreAnswersUnpaidAndOnlyACompletedPurchaseAddsTen()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(10, 10));
		// A zero-length swipe at the bottom-right of the 1280x720 screen. The next click is on the
		// buy button inside the panel, so the test relies on this swipe opening it.
		run.Do("wait 0.1", "swipe 1275 715 1275 715", "wait 0.5", "click Buy 10 credits");
		Assert.Contains("store: the purchase of 10 help credits was not paid", run.Output);
		Assert.Equal(0, PlayerPrefs.GetInt("HelpCredits"));
		// The store first answers unpaid. Only CompletePurchase adds the 10 credits and swaps the
		// buy button for hint buttons.
		GameRun.Get<InAppStore>("InAppPurchase").CompletePurchase();
		Assert.Equal(10, PlayerPrefs.GetInt("HelpCredits"));
		Assert.Equal("Credits remaining: 10", UI("Credits Label"));
		Assert.NotNull(GameObject.Find("Hint Button 1"));
		Assert.Null(GameObject.Find("Buy Button"));
	}

	[Theory]
	[InlineData(6, 0, "There are no hints available for this level.")]
	[InlineData(10, 0, "Stuck?")]
	[InlineData(10, 1, null)]
	public void HelpPanel_SaysNoHintsOrStuckOrOffersTheHints(int level, int credits, string message)
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(level, level, ",\"HelpCredits\":" + credits));
		run.Do("wait 0.1", "tap HelpButton", "wait 0.5");
		if (message == null)
			Assert.Null(GameObject.Find("No Help Label"));
		else
			Assert.StartsWith(message, UI("No Help Label"));
		// A hint button appears only when there is no message, and a buy button only with the
		// Stuck? message.
		Assert.Equal(message == null, GameObject.Find("Hint Button 1") != null);
		Assert.Equal(message == "Stuck?", GameObject.Find("Buy Button") != null);
	}

	[Fact]
	public void HelpPanel_ShowsAnUnlockedHintAtOnceEvenWithNoCreditLeft()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(10, 10, ",\"Help1Unlocked_10\":1"));
		run.Do("wait 0.1", "tap HelpButton", "wait 0.5");
		Assert.Equal("to bottom left", UI("to bottom left"));
		Assert.Null(GameObject.Find("No Help Label"));
		Assert.Null(GameObject.Find("Hint Button 1"));
		Assert.NotNull(GameObject.Find("Hint Button 2"));
		Assert.NotNull(GameObject.Find("Buy Button"));
	}

	[Fact]
	public void Unlocking_IsFreeBelowThePayingLevelsAndSpendsOneCreditPerHintAndLevelAbove()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(10, 10, ",\"HelpCredits\":2"));
		run.Do("wait 0.1");
		HelpCanvasScript canvas = GameRun.Get<HelpCanvasScript>("Help Canvas");
		HelpData help = GameRun.Get<HelpScript>("Help").LoadHelpFileForLevel("blevel010");
		// ShowHelp takes the level number separately from the file id, so one help file is shown
		// as levels 9, 10 and 11.
		canvas.ShowHelp("blevel010", 9, true, help);
		canvas.UnlockHint1();
		Assert.Equal(2, PlayerPrefs.GetInt("HelpCredits"));
		Assert.Equal(1, PlayerPrefs.GetInt("Help1Unlocked_9"));
		canvas.ShowHelp("blevel010", 10, true, help);
		// Unlocking an already unlocked hint spends nothing, so two credits fall only to one here.
		canvas.UnlockHint1();
		canvas.UnlockHint1();
		Assert.Equal(1, PlayerPrefs.GetInt("HelpCredits"));
		canvas.UnlockHint2();
		Assert.Equal(0, PlayerPrefs.GetInt("HelpCredits"));
		Assert.NotNull(GameObject.Find("Buy Button"));
		canvas.ShowHelp("blevel010", 11, true, help);
		// With no credit left, level 11 stays locked.
		canvas.UnlockHint1();
		Assert.Equal(0, PlayerPrefs.GetInt("Help1Unlocked_11"));
	}

	[Theory]
	[InlineData("blevel005", 0, "Take|[B3]|then|[B1]|with|[BALL]|then|[B4]|. ")]
	[InlineData("blevel005", 1, "Move|[B]|x2|, |[S]|x1|. ")]
	[InlineData("blevel010", 0, "Move|[S]|to bottom left|, |[B]|above|. ")]
	[InlineData("blevel010", 1, "Start with:|[BALL]|[UP]|[LEFT]|, |[SQUARE]|[DOWN]|.")]
	[InlineData("blevel010", 2, "")]
	public void Sentences_AreBuiltFromEachHelpType(string id, int hint, string tokens)
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1");
		HelpScript help = GameRun.Get<HelpScript>("Help");
		// BuildHelpSentence returns a script array, which is copied into strings for the
		// comparison. Bracketed tokens name images, and hint 2 of level 10 yields no tokens.
		UnityScript.Lang.Array sentence = help.BuildHelpSentence(id, help.LoadHelpFileForLevel(id), hint);
		string[] built = new string[sentence.length];
		for (int i = 0; i < built.Length; i++)
			built[i] = (string)sentence[i];
		Assert.Equal(tokens, string.Join("|", built));
	}
}
