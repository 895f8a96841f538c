/*
 * Checks the level data: parsing a level JSON into its grid and piece positions, the three-digit
 * level names, the mapping between grid cells and screen positions, and a solution's JSON round
 * trip.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelDataTests
{
	[Fact]
	public void LevelJson_IsReadIntoTheGridAndThePiecePositions()
	{
		using GameRun run = new GameRun("transition_retry");
		// Builds its own Globals and gives it the scene's Defines before parsing.
		Globals globals = new GameObject("Globals").AddComponent<Globals>();
		globals.defines = GameRun.Get<Defines>("Defines");
		string json = File.ReadAllText(Path.Combine(Host.FindDataPath(), "Resources", "Levels", "blevel002.json"));
		Level level = globals.LoadLevelFromJSON(json);
		Assert.Equal(("blevel002", "MAIN", 0), (level.id, level.pkg, level.max_moves));
		Assert.Equal((2, 8, 14, 10), (level.ball_x, level.ball_y, level.square_x, level.square_y));
		Assert.Equal(2, level.grid[8][6]);
		Assert.Equal(1, level.grid[8][10]);
		Assert.Equal(3, level.grid[3][9]);
		Assert.Equal(0, level.grid[11][15]);
	}

	[Theory]
	[InlineData(7, "blevel007")]
	[InlineData(42, "blevel042")]
	[InlineData(123, "blevel123")]
	public void LevelNames_ArePaddedToThreeDigits(int index, string name)
	{
		// Names are zero-padded to three digits. 123 already has three and stays as it is.
		Assert.Equal(name, Defines.ComputeLevelName(index));
	}

	[Fact]
	public void Geometry_CellCentresMapBackToTheirCellsAndTheBoardKeepsItsRatio()
	{
		using GameRun run = new GameRun("transition_retry");
		run.Do("wait 0.05");
		Defines defines = GameRun.Get<Defines>("Defines");
		// At 1280x720 with board ratio 1, the cell at row 0, column 0 is centred at (-6.1875,
		// 4.5375).
		Vector2 first = defines.GetObjectScreenPositionForGridAt(0, 0);
		Assert.Equal(-6.1875f, first.x, 4);
		Assert.Equal(4.5375f, first.y, 4);
		// The reverse mapping takes y before x and returns the column in x and the row in y. So
		// row 11, column 15 comes back as (15, 11).
		Vector2 cell = defines.GetGridPositionForObjectOnScreenAt(defines.GetObjectScreenPositionForGridAt(11, 15).y, defines.GetObjectScreenPositionForGridAt(11, 15).x);
		Assert.Equal((15f, 11f), (cell.x, cell.y));
		Assert.Equal(950, defines.GetBoardWidth());
		Assert.Equal(14, Defines.numberOfLevels);
	}

	[Fact]
	public void Solution_WrittenAsJsonIsReadBackMoveForMove()
	{
		using GameRun run = new GameRun("transition_retry");
		Soluce soluce = new Soluce { id = "blevel009" };
		soluce.LogMove("BU");
		soluce.LogMove("TG");
		// pkg was never set, yet the test expects it to be read back as MAIN.
		Soluce read = GameRun.Get<Defines>("Defines").LoadSoluceFromJSON(soluce.ToJSON());
		Assert.Equal(("blevel009", "MAIN", 2, "TG"), (read.id, read.pkg, read.GetCount(), read.GetMoveAt(1)));
	}
}
