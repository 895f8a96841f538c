// The engine scenes, built in code: each creates the objects that the scripts find by name and
// sets every field that the scripts use, as the inspector would. Fonts and audio clips are made
// here, as scene assets are. See ../shared/JOBS.md for the list.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scenes are built in code: Host.Start registers Build as Engine.SceneLoader, and Engine.LoadScene
/// calls it after the previous scene's objects are ended and forgotten. Each GameObject registers
/// itself with Engine when it is constructed, so the order of the Make calls is the order of
/// Engine.SceneObjects. That is also the order in which the first Frame calls Start on each script.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Builds synchronously, so every field assigned here is set before any script's Start runs. An
	/// unknown name only logs an error, and the scene is left holding just the camera.
	/// </summary>
	public static void Build(string name)
	{
		// Each scene, including an unknown one, gets the camera first, so its AssetLoader comes
		// first in SceneObjects and is started before the scene's own scripts in the first frame.
		GameObject camera = Make("Main Camera", typeof(Camera), typeof(GUILayer), typeof(AssetLoader));
		camera.transform.position = new Vector3(0f, 0f, -10f);
		switch (name)
		{
			case "troll":
				Make("Troll", typeof(SpriteRenderer), typeof(TrollSplash));
				break;
			case "splash":
				Make("Splash", typeof(SpriteRenderer), typeof(Animator), typeof(SplashScript));
				break;
			case "menu_root":
				Make("Logo", typeof(GUITexture), typeof(LogoScript));
				Make("Root Menu", typeof(RootMenuScript));
				break;
			case "menu_pc":
				Make("Menu", typeof(MenuScript));
				// Text places the label at the given coordinates and sets its string. The host's
				// tap and click commands can find it by the text "Editor" as well as by its name.
				GUIText editor = Text(Make("Editor", typeof(GUIText), typeof(EditorSelectorScript)), "Editor", 0.85f, 0.1f);
				editor.fontSize = 22;
				break;
			case "menu_mobile":
				MenuMobile();
				break;
			case "play_screen":
				PlayScreen(false);
				break;
			case "editor":
				PlayScreen(true);
				break;
			case "end_screen":
				EndScreen();
				break;
			case "transition_retry":
				// The message script gets the Defines object created in this same scene; nothing
				// is carried over from the previous scene.
				Defines defines = Get<Defines>(Make("Defines", typeof(Defines)));
				MessageScript message = Get<MessageScript>(Make("Message", typeof(MessageScript)));
				message.numberFont = new Font("number");
				message.defines = defines;
				break;
			default:
				Debug.LogError("Scene '" + name + "' couldn't be loaded");
				break;
		}
	}

	/// <summary>
	/// Components are added in the order given, after the Transform that the GameObject constructor
	/// attaches as component 0. GetComponent returns the first component of a matching type, so
	/// list order decides which one is found.
	/// </summary>
	private static GameObject Make(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// Returns null when the object has no component of that type, so callers that chain a field
	/// assignment would fail there.
	/// </summary>
	private static T Get<T>(GameObject go)
	{
		return go.GetComponent<T>();
	}

	/// <summary>
	/// The stub Transform keeps only a world position, so children are given absolute coordinates,
	/// often the same as their parent's. Parenting still matters: a child is inactive whenever its
	/// parent is.
	/// </summary>
	private static GameObject Child(string name, GameObject parent, float x, float y, params Type[] components)
	{
		GameObject go = Make(name, components);
		go.transform.SetParent(parent.transform);
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>
	/// Expects go to carry a GUIText already; otherwise t is null and setting text throws.
	/// </summary>
	private static GUIText Text(GameObject go, string text, float x, float y)
	{
		go.transform.position = new Vector3(x, y, 0f);
		GUIText t = Get<GUIText>(go);
		t.text = text;
		return t;
	}

	/// <summary>
	/// Gives five clips named swoosh1 to swoosh5. Each call makes a new array, so the ball and the
	/// square do not share one.
	/// </summary>
	private static AudioClip[] Swooshes()
	{
		AudioClip[] clips = new AudioClip[5];
		for (int i = 0; i < clips.Length; i++)
			clips[i] = new AudioClip("swoosh" + (i + 1));
		return clips;
	}

	/// <summary>
	/// One Defines object is shared by the menu and both arrows. The arrows also hold the menu so
	/// they can act on it.
	/// </summary>
	private static void MenuMobile()
	{
		Defines defines = Get<Defines>(Make("Defines", typeof(Defines)));
		MobileMenuScript menu = Get<MobileMenuScript>(Make("Menu", typeof(MobileMenuScript)));
		menu.numberFont = new Font("number");
		menu.defines = defines;
		MenuBackScript back = Get<MenuBackScript>(Make("Back", typeof(GUITexture), typeof(MenuBackScript)));
		back.menu = menu;
		back.defines = defines;
		MenuForwardScript forward = Get<MenuForwardScript>(Make("Forward", typeof(GUITexture), typeof(MenuForwardScript)));
		forward.menu = menu;
		forward.defines = defines;
	}

	/// <summary>
	/// The same layout serves play and the editor; editor adds the object selector and the Play and
	/// Save texts. Depth runs from the camera at z -10 through the selectors at -2, the board at 5
	/// and the background at 10.
	/// </summary>
	private static void PlayScreen(bool editor)
	{
		Make("Background", typeof(SpriteRenderer), typeof(BackgroundScript)).transform.position = new Vector3(0f, 0f, 10f);
		Make("Board", typeof(SpriteRenderer), typeof(BoardScript)).transform.position = new Vector3(0f, 0f, 5f);
		Defines defines = Get<Defines>(Make("Defines", typeof(Defines)));
		// 12 by 16 = 192 blocks, stored row-major. For example, "Block 2x3" is at index 2 * 16 + 3
		// = 35.
		BlockBehavior[] blocks = new BlockBehavior[12 * 16];
		for (int i = 0; i < 12; i++)
			for (int j = 0; j < 16; j++)
				blocks[i * 16 + j] = Get<BlockBehavior>(Make("Block " + i + "x" + j, typeof(SpriteRenderer), typeof(BlockBehavior)));

		BallBehavior ball = Get<BallBehavior>(Make("Ball", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(BallBehavior)));
		ball.defines = defines;
		ball.swooshes = Swooshes();
		SquareBehavior square = Get<SquareBehavior>(Make("Square", typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(SquareBehavior)));
		square.defines = defines;
		square.swooshes = Swooshes();
		Font bonusFont = new Font("bonus");
		// Bonus1 to Bonus4 each learn their own number but share a single font.
		for (int n = 1; n <= 4; n++)
		{
			BonusBehavior bonus = Get<BonusBehavior>(Make("Bonus" + n, typeof(SpriteRenderer), typeof(Animator), typeof(BonusBehavior)));
			bonus.bonusNumber = n;
			bonus.font = bonusFont;
		}
		CounterScript counter = Get<CounterScript>(Make("Counter", typeof(GUIText), typeof(CounterScript)));
		counter.numberFont = new Font("number");
		counter.defines = defines;

		BackScript back = Get<BackScript>(Make("Back", typeof(GUITexture), typeof(BackScript)));
		ForwardScript forward = Get<ForwardScript>(Make("Forward", typeof(GUITexture), typeof(ForwardScript)));
		// The pixel inset covers the whole screen, using the Screen size that Engine.Configure set
		// before the scene was loaded.
		GameObject whiteScreen = Make("White Screen", typeof(GUITexture));
		Get<GUITexture>(whiteScreen).texture = new Texture2D(1, 1) { name = "white" };
		Get<GUITexture>(whiteScreen).pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);
		ReloadScript reload = Get<ReloadScript>(Make("Reload", typeof(GUITexture), typeof(AudioSource), typeof(ReloadScript)));
		reload.whiteScreen = whiteScreen;
		reload.audioClip = new AudioClip("reload");
		HelpButtonScript helpButton = Get<HelpButtonScript>(Make("HelpButton", typeof(GUITexture), typeof(HelpButtonScript)));

		Hints hints = Get<Hints>(Make("Hints", typeof(Hints)));
		hints.defines = defines;
		hints.hintSwipe = Get<HintSwipeScript>(Make("Hint Swipe", typeof(SpriteRenderer), typeof(Animator), typeof(HintSwipeScript)));
		hints.hintTap = Get<HintTapScript>(Make("Hint Tap", typeof(SpriteRenderer), typeof(Animator), typeof(HintTapScript)));
		// The label starts empty at the given position. The look command skips empty texts, so it
		// shows nothing until a hint fills it.
		GUIText hintLabel = Text(Make("Hint Label", typeof(GUIText), typeof(HintLabelScript)), string.Empty, 0.5f, 0.38f);
		hintLabel.font = new Font("hint");
		hintLabel.anchor = TextAnchor.MiddleCenter;
		hintLabel.alignment = TextAlignment.Center;
		hints.hintLabel = Get<HintLabelScript>(hintLabel.gameObject);
		hints.label_font = new Font("message");

		RetryDialogScript retry = Get<RetryDialogScript>(Make("Retry Dialog", typeof(RetryDialogScript)));
		retry.label_font = new Font("message");
		HelpScript help = Get<HelpScript>(Make("Help", typeof(HelpScript)));
		help.defines = defines;
		HelpCanvasScript helpCanvas = HelpCanvas(defines, help);
		Make("ETC", typeof(PopupPrompt));
		GoogleAnalyticsV4 analytics = Get<GoogleAnalyticsV4>(Make("Google Analytics", typeof(GoogleAnalyticsV4)));
		helpCanvas.googleAnalytics = analytics;
		SaveMovesScript saveMoves = Get<SaveMovesScript>(Make("SaveMoves", typeof(SaveMovesScript)));

		// Play and save stay null, and selectors stays empty, unless editor is set. The wiring at
		// the end relies on this: the foreach over selectors does nothing and the editor guard
		// skips play and save.
		EditorPlayButtonScript play = null;
		EditorSaveButtonScript save = null;
		string[] selectorNames = { "Toggle", "Ball", "Square", "Bonus1", "Bonus2", "Bonus3", "Bonus4" };
		EditorObjSelectorScript[] selectors = new EditorObjSelectorScript[editor ? selectorNames.Length : 0];
		if (editor)
		{
			Make("ObjSelector", typeof(SpriteRenderer), typeof(ObjSelector)).transform.position = new Vector3(-8.3f, 4f, -2f);
			play = Get<EditorPlayButtonScript>(Make("Play", typeof(GUIText), typeof(EditorPlayButtonScript)));
			Text(play.gameObject, "Play", 0.9f, 0.3f);
			save = Get<EditorSaveButtonScript>(Make("Save", typeof(GUIText), typeof(EditorSaveButtonScript)));
			Text(save.gameObject, "Save", 0.9f, 0.2f);
			for (int i = 0; i < selectors.Length; i++)
			{
				GameObject selector = Make(selectorNames[i] + " Selector", typeof(SpriteRenderer), typeof(EditorObjSelectorScript));
				// Stacked downwards 1.5 units apart: Toggle at y 4, Ball at 2.5, and so on down to
				// Bonus4 at 4 - 1.5 * 6 = -5.
				selector.transform.position = new Vector3(-7.5f, 4f - 1.5f * i, -2f);
				selectors[i] = Get<EditorObjSelectorScript>(selector);
			}
		}

		// Globals comes last, so that its Start runs after every other one.
		GameObject globalsObject = Make("Globals", typeof(Globals), typeof(AudioSource));
		Globals globals = Get<Globals>(globalsObject);
		globals.googleAnalytics = analytics;
		globals.defines = defines;
		globals.ball = ball;
		globals.square = square;
		globals.retry_dialog = retry;
		globals.hints = hints;
		globals.help = help;
		globals.helpCanvas = helpCanvas;
		globals.helpButton = helpButton.gameObject;
		globals.ongoing_soluce = new Soluce();
		globals.toggleClip1 = new AudioClip("toggle1");
		globals.toggleClip2 = new AudioClip("toggle2");
		globals.bonusClip = new AudioClip("bonus");

		// Globals only exists from this point on, so these references are filled in after every
		// object has been made. They are still set before any Start, because Start runs only in
		// Engine.Frame.
		foreach (BlockBehavior block in blocks)
			block.globals = globals;
		ball.globals = globals;
		square.globals = globals;
		back.globals = globals;
		back.defines = defines;
		forward.globals = globals;
		forward.defines = defines;
		reload.globals = globals;
		reload.defines = defines;
		helpButton.globals = globals;
		helpButton.defines = defines;
		hints.globals = globals;
		helpCanvas.globals = globals;
		saveMoves.globals = globals;
		foreach (EditorObjSelectorScript selector in selectors)
			selector.globals = globals;
		// Play and save are null outside the editor, so they are only wired when editor is set.
		if (editor)
		{
			play.globals = globals;
			save.globals = globals;
		}
	}

	/// <summary>The help panel: a canvas whose main panel holds the labels and buttons.</summary>
	private static HelpCanvasScript HelpCanvas(Defines defines, HelpScript help)
	{
		// Help UI positions are in pixels, taken from the screen size, unlike the GUIText
		// positions elsewhere in this file.
		float w = Screen.width;
		float h = Screen.height;
		GameObject canvasObject = Make("Help Canvas", typeof(Canvas), typeof(HelpCanvasScript));
		HelpCanvasScript canvas = Get<HelpCanvasScript>(canvasObject);
		canvas.defines = defines;
		canvas.help = help;
		canvas.canvas = Get<Canvas>(canvasObject);
		canvas.font = new Font("help");
		GameObject panel = Child("Main Panel", canvasObject, w / 2f, h / 2f, typeof(CanvasGroup));
		canvas.mainPanel = panel;
		canvas.whitePanel = Child("White Panel", panel, w / 2f, h / 2f, typeof(Image));
		canvas.title = Child("Title", panel, 0.2f * w, 0.85f * h, typeof(Text));
		// The host's click command walks up from the object it finds to the nearest Button.
		// Clicking "X" or "Close Button Text" therefore runs HideHelp through this button.
		canvas.closeButton = Button("Close Button", panel, 0.8f * w, 0.85f * h, canvas.HideHelp);
		Get<Text>(Child("Close Button Text", canvas.closeButton, 0.8f * w, 0.85f * h, typeof(Text))).text = "X";
		canvas.divider = Child("Divider", panel, w / 2f, 0.78f * h, typeof(Image));
		canvas.noHelpLabel = Child("No Help Label", panel, 0.2f * w, 0.6f * h, typeof(Text));
		canvas.creditsLabel = Child("Credits Label", panel, 0.2f * w, 0.25f * h, typeof(Text));
		canvas.hintButton1 = Button("Hint Button 1", panel, 0.2f * w, 0.65f * h, canvas.UnlockHint1);
		canvas.hintButtonText1 = Child("Hint Button Text 1", canvas.hintButton1, 0.2f * w, 0.65f * h, typeof(Text));
		canvas.hintButton2 = Button("Hint Button 2", panel, 0.2f * w, 0.45f * h, canvas.UnlockHint2);
		canvas.hintButtonText2 = Child("Hint Button Text 2", canvas.hintButton2, 0.2f * w, 0.45f * h, typeof(Text));

		// The store reports back to the canvas object and is also reachable from the canvas. Only
		// the buy button calls store.Buy.
		InAppStore store = Get<InAppStore>(Make("InAppPurchase", typeof(InAppStore)));
		store.listener = canvasObject;
		canvas.inAppPurchase = store.gameObject;
		canvas.buyButton = Button("Buy Button", panel, 0.2f * w, 0.1f * h, store.Buy);
		canvas.buyButtonText = Child("Buy Button Text", canvas.buyButton, 0.2f * w, 0.1f * h, typeof(Text));
		return canvas;
	}

	/// <summary>
	/// Each button carries both an Image and a Button, with the given action added to its onClick.
	/// </summary>
	private static GameObject Button(string name, GameObject parent, float x, float y, UnityEngine.Events.UnityAction onClick)
	{
		GameObject go = Child(name, parent, x, y, typeof(Image), typeof(Button));
		Get<Button>(go).onClick.AddListener(onClick);
		return go;
	}

	/// <summary>
	/// The end scene holds the Facebook button, both labels, the dialog and analytics. The button
	/// gets a reference back to the end scene so its touch handler can read the subtitle and start
	/// the matching coroutine. The Facebook label carries only its Transform.
	/// </summary>
	private static void EndScreen()
	{
		Defines defines = Get<Defines>(Make("Defines", typeof(Defines)));
		RetryDialogScript dialog = Get<RetryDialogScript>(Make("Retry Dialog", typeof(RetryDialogScript)));
		dialog.label_font = new Font("message");
		GameObject facebookButton = Make("Facebook Button", typeof(GUITexture), typeof(FacebookButtonScript));
		GameObject facebookLabel = Make("Facebook Label");
		GameObject skipLabel = Make("Skip Label", typeof(SkipLabel));
		GoogleAnalyticsV4 analytics = Get<GoogleAnalyticsV4>(Make("Google Analytics", typeof(GoogleAnalyticsV4)));
		EndScene end = Get<EndScene>(Make("End Scene", typeof(EndScene)));
		end.facebookButton = facebookButton;
		end.facebookLabel = facebookLabel;
		end.skipLabel = skipLabel;
		end.defines = defines;
		end.font = new Font("end");
		end.dialog = dialog;
		end.googleAnalytics = analytics;
		Get<FacebookButtonScript>(facebookButton).endScene = end;
	}
}
