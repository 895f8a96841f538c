/*
 * Plays levels through GameRun inputs and checks the play screen's rules. Pieces slide until a
 * block, the grid edge or the other piece, and collect bonuses on their path; a tap toggles which
 * piece moves. The counter counts only moves and stops at 99. Clearing or stepping a level saves
 * CurrentLevel and MaxLevel and returns to the menu. The tests also cover the move limit with its
 * retry messages, reloading, banking play time into TotalGameTime, the one-time popup, and the N
 * and K keys.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class PlayTests
{
	[Fact]
	public void Play_ClearingEveryBonusAdvancesTheLevelAndReturnsToTheMenu()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(1, 1));
		// The swipe is 400 px right and 20 px down. It is read as a right move, which clears level
		// 1.
		run.Do("wait 0.1", "swipe 300 300 700 320", "wait 2");
		Assert.Equal("menu_pc", run.Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("MaxLevel"));
	}

	[Fact]
	public void Pieces_CollectTheBonusesOnTheirPathAndATapTogglesTheControl()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1");
		Globals globals = GameRun.Get<Globals>("Globals");
		// A left swipe collects Bonus1 and Bonus3. Their flags turn false while Bonus2 and Bonus4
		// stay true, and Bonus1 moves to z -11.
		run.Do("swipe 700 400 300 450", "wait 1");
		Assert.False(globals.bonus1);
		Assert.False(globals.bonus3);
		Assert.True(globals.bonus2 && globals.bonus4);
		Assert.Equal(-11f, GameObject.Find("Bonus1").transform.position.z);
		// A 10 px swipe counts as a tap and toggles control to the square.
		run.Do("key UpArrow", "wait 1", "swipe 700 400 710 410");
		Assert.Equal(CurrentControl.Square, globals.current_control);
		run.Do("swipe 700 600 720 100", "wait 0.5");
		Assert.False(globals.bonus2);
		// Three moves were made; the tap that switched control is not counted.
		Assert.Equal("3", GameRun.Text("Counter"));
		run.Do("wait 1");
		Assert.Equal("menu_pc", run.Scene);
	}

	[Fact]
	public void Moves_StopAtABlockTheGridEdgeAndTheOtherPiece()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1");
		Globals globals = GameRun.Get<Globals>("Globals");
		// An empty level with one block at row 6, column 2, and both pieces on row 3, at columns 2
		// and 9.
		globals.currentLevel = new Level();
		globals.currentLevel.grid[6][2] = 1;
		globals.ball_x = 2;
		globals.ball_y = 3;
		globals.square_x = 9;
		globals.square_y = 3;
		// Ball right stops at 8, next to the square, so the square cannot move left at all. Ball
		// down from row 3 stops at 5, above the block. Ball left reaches 0, and a second left
		// fails at the edge.
		Assert.True(globals.ball.Move(Direction.RIGHT));
		Assert.Equal(8, globals.ball_x);
		Assert.True(globals.square.Move(Direction.LEFT) == false);
		globals.ball_x = 2;
		Assert.True(globals.ball.Move(Direction.DOWN));
		Assert.Equal(5, globals.ball_y);
		Assert.True(globals.ball.Move(Direction.LEFT));
		Assert.Equal(0, globals.ball_x);
		Assert.False(globals.ball.Move(Direction.LEFT));
		Assert.True(globals.square.Move(Direction.UP));
		Assert.Equal(0, globals.square_y);
		// Four moves succeeded; the two failed ones are not counted.
		Assert.Equal("4", GameRun.Text("Counter"));
	}

	[Fact]
	public void Counter_StopsAtNinetyNine()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1");
		GameRun.Get<GUIText>("Counter").text = "98";
		// From 98 the first AddOne gives 99, and the second leaves it there.
		GameRun.Get<CounterScript>("Counter").AddOne();
		GameRun.Get<CounterScript>("Counter").AddOne();
		Assert.Equal("99", GameRun.Text("Counter"));
	}

	[Theory]
	[InlineData(2, 5, "menu_pc", 3, 5)]
	[InlineData(5, 5, "menu_pc", 6, 6)]
	[InlineData(14, 14, "end_screen", 14, 14)]
	public void NextLevel_RaisesMaxLevelOnAFirstClearAndEndsTheGameAfterTheLast(int current, int max, string scene, int nextCurrent, int nextMax)
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(current, max));
		run.Do("wait 0.1");
		GameRun.Get<Globals>("Globals").MoveToNextLevel();
		run.Do("wait 0.1");
		Assert.Equal(scene, run.Scene);
		Assert.Equal(nextCurrent, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Equal(nextMax, PlayerPrefs.GetInt("MaxLevel"));
		Assert.Equal(scene == "end_screen" ? 1 : 0, PlayerPrefs.GetInt("GameFinished"));
	}

	/// <summary>
	/// Five moves (down, up, right, left, down) with a toggle between right and left. Skipping the
	/// first move and its wait leaves four moves, which fits the limit of 4.
	/// </summary>
	private static readonly string[] CarelessRoute = { "key DownArrow", "wait 1", "key UpArrow", "wait 1", "key RightArrow", "wait 1", "key Space", "key LeftArrow", "wait 1", "key DownArrow", "wait 1.5" };

	[Fact]
	public void MoveLimit_FirstShowsNotBadElsewhereThenTryAgainInPlace()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(6, 6));
		run.Do("wait 0.1");
		// The first attempt over the limit goes to the retry transition with the Not bad message.
		// The second shows Try again in place, resets the counter and records a second attempt in
		// NbAttempts_6.
		run.Do(CarelessRoute);
		Assert.Equal("transition_retry", run.Scene);
		Assert.Contains("Not bad! Now can you finish it in 4 moves?", GameRun.Get<MessageScript>("Message").msgLabel.GetComponent<GUIText>().text);
		run.Do("wait 5");
		Assert.Equal("play_screen", run.Scene);
		run.Do(CarelessRoute);
		Assert.Contains("gui: label \"Try again! 4 moves max!\"", run.Output);
		run.Do("wait 2");
		Assert.Equal("play_screen", run.Scene);
		Assert.Equal("0", GameRun.Text("Counter"));
		Assert.Equal(2, PlayerPrefs.GetInt("NbAttempts_6"));
		run.Do(CarelessRoute.Skip(2).ToArray());
		Assert.Equal("menu_pc", run.Scene);
	}

	[Theory]
	[InlineData("key R")]
	[InlineData("tap Reload")]
	[InlineData("swipe 5 715 5 715")]
	public void Reload_PutsThePiecesBackAndCountsATry(string reload)
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		// Each reload expects the ball back on row 7, the counter at 0 and numberOfTries at 2. The
		// corner swipe acts like the Reload button.
		run.Do("wait 0.1", "key DownArrow", "wait 1", reload);
		Globals globals = GameRun.Get<Globals>("Globals");
		Assert.Equal(7, globals.ball_y);
		Assert.Equal("0", GameRun.Text("Counter"));
		Assert.Equal(2, globals.numberOfTries);
		if (reload == "tap Reload")
		{
			Assert.Equal("reload", GameRun.Get<AudioSource>("Reload").clip.name);
			Assert.True(GameRun.Get<GUITexture>("White Screen").enabled);
		}
	}

	/// <summary>
	/// From level 3 with max 5: Forward and its corner tap give 4, Back and its corner tap give 2,
	/// and Escape keeps 3. Every case returns to the menu.
	/// </summary>
	[Theory]
	[InlineData("tap Forward", 4)]
	[InlineData("swipe 1275 5 1275 5", 4)]
	[InlineData("tap Back", 2)]
	[InlineData("swipe 5 5 5 5", 2)]
	[InlineData("key Escape", 3)]
	public void StepLevels_BackAndForwardChangeTheLevelAndReturnToTheMenu(string input, int level)
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(3, 5));
		run.Do("wait 0.1", input);
		Assert.Equal("menu_pc", run.Scene);
		Assert.Equal(level, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void PlayTime_IsBankedOnPauseAndSceneChangeButNotOnceTheGameIsFinished()
	{
		// Two runs are needed because the second needs GameFinished in its prefs. Each run is
		// disposed before the next starts, since the engine world is shared.
		using (GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5)))
		{
			// The expected totals count whole seconds per banked span. 10.5 s gives 10, the 3
			// paused seconds add nothing, and 5.5 s more gives 15.
			run.Do("wait 10.5", "pause");
			Assert.Equal(10f, PlayerPrefs.GetFloat("TotalGameTime"));
			run.Do("wait 3", "resume", "wait 5.5", "key Escape");
			Assert.Equal(15f, PlayerPrefs.GetFloat("TotalGameTime"));
		}
		using (GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5, ",\"GameFinished\":1")))
		{
			// With GameFinished set, nothing is banked.
			run.Do("wait 10.5", "pause", "key Escape");
			Assert.Equal(0f, PlayerPrefs.GetFloat("TotalGameTime"));
		}
	}

	[Fact]
	public void Popup_ShowsOnceAtLevelFourteen()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(14, 14));
		run.Do("wait 0.1", "key Escape");
		// Loads the level 14 play screen a second time; exactly one popup line is still expected.
		Engine.LoadScene("play_screen");
		run.Do("wait 0.1");
		Assert.Single(Regex.Matches(run.Output, "popup: shown"));
	}

	[Fact]
	public void Keys_NShowsTheBonusNumbersAndKSavesAScreenshot()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1");
		GUIText label = GameRun.Get<BonusBehavior>("Bonus2").label.GetComponent<GUIText>();
		Assert.False(label.enabled);
		// N turns on the bonus number labels, and K writes Screenshots/Level-5.png under the run
		// root.
		run.Do("key N", "key K");
		Assert.True(label.enabled);
		Assert.Equal("2", label.text);
		Assert.True(File.Exists(Path.Combine(run.Root, "Screenshots", "Level-5.png")));
	}
}
