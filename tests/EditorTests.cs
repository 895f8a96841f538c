/*
 * Drives the level editor: clicks place blocks and pieces, Save writes new_level.json under the
 * run's root, and Play test-plays the built level before returning to the editor. Cell buttons are
 * named "Block RxC" with the row first. So Block 5x2 gives ball_y 5 and ball_x 2, and the grid is
 * read as grid[row][column]. A third test plays level 5 and checks that its logged moves are saved
 * as a solution file that Defines reads back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class EditorTests
{
	[Fact]
	public void Editor_BuildsALevelThenTestPlaysItAndSavesIt()
	{
		using GameRun run = new GameRun("menu_pc");
		run.Do("wait 0.1", "click Editor", "wait 0.1");
		Assert.Equal("editor", run.Scene);
		// This puts the ball at row 5 column 2, Bonus1 at column 6 and a block at column 10, all
		// on one row, so a right move crosses the bonus.
		run.Do("click Block 5x10", "click Ball Selector", "click Block 5x2", "click Square Selector", "click Block 9x2",
			"click Bonus1 Selector", "click Block 5x6", "click Save");
		Level saved = GameRun.Get<Globals>("Globals").LoadLevelFromFile(Path.Combine(run.Root, "new_level.json"));
		Assert.Equal(1, saved.grid[5][10]);
		Assert.Equal(2, saved.grid[5][6]);
		Assert.Equal((2, 5, 2, 9), (saved.ball_x, saved.ball_y, saved.square_x, saved.square_y));
		// Moving right from column 2, the ball stops at 9, beside the block at column 10.
		run.Do("click Play", "key RightArrow", "wait 0.5");
		Assert.Equal(9, GameRun.Get<Globals>("Globals").ball_x);
		Assert.Equal(10f, GameObject.Find("Play").transform.position.x);
		// One second later the test expects the Play button back at its editor position and the
		// ball at its saved column 2.
		run.Do("wait 1");
		Assert.Equal(0.9f, GameObject.Find("Play").transform.position.x);
		Assert.Equal(2, GameRun.Get<Globals>("Globals").ball_x);
		run.Do("click Play", "key RightArrow", "key Escape");
		Assert.False(Globals.editor_play);
		Assert.Equal("editor", run.Scene);
	}

	[Fact]
	public void EditorRules_OnlyEmptyCellsToggleOrTakeAPieceAndEachBonusHasOneCell()
	{
		using GameRun run = new GameRun("editor");
		// Block 1x1 is toggled on first, so the Bonus2 click there is refused. Then 2x2 takes
		// Bonus2, and 3x3 moves it away, leaving 2x2 empty.
		run.Do("wait 0.1", "click Block 1x1", "click Bonus2 Selector", "click Block 1x1", "click Block 2x2", "click Block 3x3");
		Globals globals = GameRun.Get<Globals>("Globals");
		Assert.Equal(1, globals.editorLevel.grid[1][1]);
		Assert.Equal(0, globals.editorLevel.grid[2][2]);
		Assert.Equal(3, globals.editorLevel.grid[3][3]);
		// Both cells are occupied, so neither the toggle at 3x3 nor the ball at 1x1 takes effect.
		run.Do("click Toggle Selector", "click Block 3x3", "click Ball Selector", "click Block 1x1");
		Assert.Equal(3, globals.editorLevel.grid[3][3]);
		Assert.Equal(0, globals.editorLevel.ball_x);
		// Delete clears the bonus's cell and sets the object's z to -11, the z the play tests
		// expect for a collected bonus.
		run.Do("click Bonus2 Selector", "key Delete");
		Assert.Equal(0, globals.editorLevel.grid[3][3]);
		Assert.Equal(-11f, GameObject.Find("Bonus2").transform.position.z);
	}

	[Fact]
	public void MoveLog_IsSavedAsASolutionThatTheGameReadsBack()
	{
		using GameRun run = new GameRun("play_screen", GameRun.Levels(5, 5));
		// Space logs a toggle, so the file holds ball right, toggle and square down as BR, TG and
		// SD.
		run.Do("wait 0.1", "key RightArrow", "wait 0.5", "key Space", "key DownArrow", "wait 0.5", "click SaveMoves");
		string file = Path.Combine(run.Root, "Soluce Files", "MAIN-blevel005-soluce.json");
		Soluce soluce = GameRun.Get<Defines>("Defines").LoadSoluceFromJSON(File.ReadAllText(file));
		Assert.Equal(("blevel005", "MAIN", 3), (soluce.id, soluce.pkg, soluce.GetCount()));
		Assert.Equal(new[] { "BR", "TG", "SD" }, new[] { soluce.GetMoveAt(0), soluce.GetMoveAt(1), soluce.GetMoveAt(2) });
	}
}
