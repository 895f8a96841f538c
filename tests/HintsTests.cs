/*
 * Checks move validation in Hints: the scripted sequences of levels 1 to 4, the following of a
 * stored solution, and the level 3 tutorial with its tap explanation and dimmed overlay. Follow
 * takes two-letter moves: B or S for ball or square, plus U, D, L or R, or TG for a toggle.
 */
using UnityEngine;
using Xunit;

public class HintsTests
{
	[Fact]
	public void Tutorial_TakesOnlyTheExpectedMovesAndDimsAroundTheSquareOnLevelThree()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(3, 3));
		run.Do("wait 0.1");
		Assert.Equal("Please swipe left", GameRun.Text("Hint Label"));
		// Neither input is the expected left swipe, so both are refused and the counter stays at
		// 0.
		run.Do("key RightArrow", "key Space", "wait 0.5");
		Assert.Equal("0", GameRun.Text("Counter"));
		run.Do("key LeftArrow", "wait 1");
		Assert.Equal("Please tap on the screen", GameRun.Text("Hint Label"));
		// A swipe with equal start and end is a tap. Until Space is pressed, the explanation
		// disables the UI and dims the rectangle to alpha 0.85.
		run.Do("swipe 1000 500 1000 500", "wait 1.5");
		Assert.Contains("gui: label \"A tap on the screen toggles between", run.Output);
		Assert.True(GameRun.Get<Globals>("Globals").disableUI);
		Assert.Equal(0.85f, GameRun.Get<Hints>("Hints").rectObject1.GetComponent<SpriteRenderer>().color.a);
		run.Do("key Space", "wait 0.5");
		Assert.False(GameRun.Get<Globals>("Globals").disableUI);
		Assert.Equal("Please swipe right", GameRun.Text("Hint Label"));
		run.Do("key RightArrow", "wait 2");
		Assert.Equal("menu_pc", run.Scene);
	}

	/// <summary>
	/// Level 3 needs exactly BL TG SR, so dropping the toggle fails. The level 5 row expects its
	/// moves to pass.
	/// </summary>
	[Theory]
	[InlineData(1, "BR", true)]
	[InlineData(1, "BU", false)]
	[InlineData(1, "TG", false)]
	[InlineData(2, "BR BU", true)]
	[InlineData(2, "BR BR", false)]
	[InlineData(3, "BL TG SR", true)]
	[InlineData(3, "BL SR", false)]
	[InlineData(4, "BR TG SR SU SL", true)]
	[InlineData(4, "BR TG SU", false)]
	[InlineData(5, "BU TG SD", true)]
	public void Validation_AcceptsOnlyTheScriptedSequenceOnLevelsOneToFour(int level, string moves, bool accepted)
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1");
		Hints hints = GameRun.Get<Hints>("Hints");
		hints.Init(level);
		Assert.Equal(accepted, Follow(hints, moves));
	}

	[Fact]
	public void StoredSolution_IsFollowedMoveByMoveThenNothingMoreIsTaken()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		run.Do("wait 0.1");
		Hints hints = GameRun.Get<Hints>("Hints");
		Soluce soluce = GameRun.Get<Defines>("Defines").LoadSoluceFromFile("MAIN", "blevel010");
		hints.Init(soluce);
		Assert.Equal("Please swipe up", GameRun.Text("Hint Label"));
		// The refused BD does not advance the solution, so all six moves still follow. Once they
		// are used up, TG and SU are refused.
		Assert.False(Follow(hints, "BD"));
		Assert.True(Follow(hints, "BU BL TG SD SR SU"));
		Assert.False(Follow(hints, "TG"));
		Assert.False(Follow(hints, "SU"));
	}

	private static bool Follow(Hints hints, string moves)
	{
		// Each token needs two characters, and any direction letter other than U, D or L counts as
		// right. It stops at the first refused move, and moves accepted before it stay taken.
		foreach (string move in moves.Split(' '))
		{
			bool ok = move == "TG" ? hints.ValidateToggle()
				: hints.ValidateMove(move[0] == 'B' ? CurrentControl.Ball : CurrentControl.Square,
					move[1] == 'U' ? Direction.UP : move[1] == 'D' ? Direction.DOWN : move[1] == 'L' ? Direction.LEFT : Direction.RIGHT);
			if (!ok)
				return false;
		}
		return true;
	}
}
