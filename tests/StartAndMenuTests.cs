/*
 * Starts the game on different platforms and screen sizes. It checks the scene order and the art
 * suffix and board ratio chosen for each screen, then the camera size, the PC and mobile level
 * menus and the text language. The scene order comes from output lines that start with "scene: ".
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartAndMenuTests
{
	[Theory]
	[InlineData("PC", 1280, 720, "{}", "menu_pc")]
	[InlineData("Android", 2048, 1536, "{}", "menu_mobile")]
	[InlineData("PC", 1280, 720, "{\"ints\":{\"GameFinished\":1}}", "end_screen")]
	public void Start_PassesBothSplashesThenOpensTheMenuOfThePlatform(string platform, int width, int height, string prefs, string menu)
	{
		using GameRun run = new GameRun("troll", prefs, platform, width, height);
		run.Do("wait 8");
		string[] scenes = run.Output.Split('\n').Where(line => line.StartsWith("scene: ")).ToArray();
		Assert.Equal(new[] { "scene: troll", "scene: splash", "scene: menu_root", "scene: " + menu }, scenes);
	}

	[Theory]
	[InlineData("iPhone", 1334, 750, "@2x")]
	[InlineData("iPhone", 2208, 1242, "@3x")]
	[InlineData("iPhone", 1024, 768, "~ipad")]
	[InlineData("iPhone", 800, 600, "")]
	[InlineData("Android", 1280, 720, "@2x")]
	[InlineData("Android", 1024, 600, "@~ipad")]
	[InlineData("Android", 640, 360, "")]
	public void Start_OnEachArtTierGoesThroughTheMobileMenuIntoPlayAndClearsLevelOne(string platform, int width, int height, string suffix)
	{
		using GameRun run = new GameRun("troll", "{}", platform, width, height);
		// The corner swipe and wait are the ones that leave the mobile menu in the menu test
		// below. The right swipe then clears level 1, raising MaxLevel to 2.
		run.Do("wait 8", "swipe 5 5 5 5", "wait 3");
		Assert.Equal("play_screen", run.Scene);
		string[] art = { GameRun.Get<SpriteRenderer>("Background").sprite.name, GameRun.Get<SpriteRenderer>("Board").sprite.name, GameRun.Get<GUITexture>("Reload").texture.name };
		Assert.Equal(new[] { "background" + suffix, "board" + suffix, "ui_reload" + suffix }, art);
		run.Do("swipe 100 200 600 200", "wait 4");
		Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
	}

	[Fact]
	public void PcMenu_ListsOneLabelPerLevelFileAndPlaysTheClickedLevel()
	{
		using GameRun run = new GameRun("menu_pc");
		run.Do("wait 0.1");
		string[] labels = Engine.SceneObjects.Where(o => o.GetComponent<LevelSelectorScript>() != null)
			.Select(o => o.GetComponent<GUIText>().text).OrderBy(t => t).ToArray();
		// Zero-padded names sort in level order, so the sorted labels run from blevel001 to
		// blevel014.
		Assert.Equal(Enumerable.Range(1, 14).Select(Defines.ComputeLevelName), labels);
		run.Do("click blevel003", "wait 0.1");
		Assert.Equal("play_screen", run.Scene);
		Assert.Equal("blevel003", GameRun.Get<Globals>("Globals").currentLevel.id);
	}

	[Fact]
	public void MobileMenu_StepsWithinOneToMaxLevelThenFadesIntoThePlayScreen()
	{
		using GameRun run = new GameRun("menu_mobile", GameRun.Levels(2, 3), "Android", 2048, 1536);
		run.Do("wait 0.1");
		MobileMenuScript menu = GameRun.Get<MobileMenuScript>("Menu");
		Assert.Equal("2", menu.levelLabel.GetComponent<GUIText>().text);
		// Forward stops at MaxLevel 3 and disables its button. Three back swipes from 3 stop at 1.
		run.Do("tap Forward", "tap Forward");
		Assert.Equal("3", menu.levelLabel.GetComponent<GUIText>().text);
		Assert.False(GameRun.Get<GUITexture>("Forward").enabled);
		run.Do("swipe 5 5 5 5", "swipe 5 5 5 5", "swipe 5 5 5 5");
		Assert.Equal("1", menu.levelLabel.GetComponent<GUIText>().text);
		run.Do("wait 3");
		Assert.Equal("play_screen", run.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Theory]
	[InlineData("fr-FR", "Balayez à droite")]
	[InlineData("es-ES", "Deslízate a la derecha")]
	[InlineData("de-DE", "Bitte Streichen Sie nach rechts")]
	[InlineData("ja-JP", "Please swipe right")]
	public void Texts_FollowTheSystemLanguageAndFallBackToEnglish(string culture, string hint)
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(1, 1));
		// Set after the GameRun constructor has set en-US but before the first frame. The ja-JP
		// row expects the English text.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		run.Do("wait 0.1");
		Assert.Equal(hint, GameRun.Text("Hint Label"));
	}

	[Fact]
	public void Layout_AndroidLoadsTheTierThatFitsTheScreenAndSizesTheCameraToIt()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(1, 1), "Android", 2048, 1536);
		run.Do("wait 0.1");
		Assert.Equal("@2x~ipad", AssetLoader.android_suffix);
		// 2048x1536 takes the @2x~ipad tier, and the camera size is the height over 200: 1536 /
		// 200 = 7.68.
		Assert.Equal(1144f / 1536f, AssetLoader.boardRatio, 4);
		Assert.Equal(7.68f, Camera.main.orthographicSize, 4);
		Assert.Equal("ui_next@2x~ipad", GameRun.Get<GUITexture>("Forward").texture.name);
		Assert.Equal(1510, GameRun.Get<Defines>("Defines").GetBoardWidth());
	}

	[Theory]
	[InlineData(1200, "@2x~ipad", true, 6f)]
	[InlineData(720, "@2x", true, 3.6f)]
	[InlineData(900, "@2x~ipad", false, 5.72f)]
	[InlineData(300, "", true, 1.5f)]
	public void AndroidTier_IsTheLargestThatFitsUnlessItWouldScaleTheArtTooFar(int height, string suffix, bool pixelPerfect, float cameraSize)
	{
		using GameRun run = new GameRun("transition_retry", "{}", "Android", 2048, height);
		run.Do("wait 0.05");
		Assert.Equal(suffix, AssetLoader.android_suffix);
		Assert.Equal(pixelPerfect, AssetLoader.android_pixel_perfect);
		Assert.Equal(cameraSize, Camera.main.orthographicSize, 4);
	}

	[Theory]
	[InlineData(960, 640, iOSDeviceType.iPhone4, "@2x", 1f)]
	[InlineData(1334, 750, iOSDeviceType.iPhone6, "@2x", 0.85333335f)]
	[InlineData(2208, 1242, iOSDeviceType.iPhone6Plus, "@3x", 0.8856683f)]
	[InlineData(1024, 768, iOSDeviceType.iPad, "~ipad", 0.75130206f)]
	[InlineData(2048, 1536, iOSDeviceType.iPadRetina, "@2x~ipad", 0.75130206f)]
	[InlineData(2732, 2048, iOSDeviceType.iPadPro12, "@2x~ipad", 0.56347656f)]
	[InlineData(640, 960, iOSDeviceType.Unknown, "", 1f)]
	public void IosDevice_IsKnownByItsExactScreenSizeAndPicksItsArtAndBoardRatio(int width, int height, iOSDeviceType device, string suffix, float ratio)
	{
		using GameRun run = new GameRun("transition_retry", "{}", "iPhone", width, height);
		run.Do("wait 0.05");
		Assert.Equal(device, iOSHelper.GetiOSDeviceType());
		Assert.Equal("bonus" + suffix, iOSHelper.GetAssetName("bonus"));
		Assert.Equal(ratio, AssetLoader.boardRatio, 5);
		Assert.Equal(height / 200f, Camera.main.orthographicSize, 4);
	}
}
