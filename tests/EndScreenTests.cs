/*
 * Opens the end screen with a stored play time and checks the subtitle wording, plus the share and
 * skip paths. Both paths reset CurrentLevel to 1 and open the play screen.
 */
using UnityEngine;
using Xunit;

public class EndScreenTests
{
	[Theory]
	[InlineData(false, "share: \"You finished this difficult game in 12 minutes!\" cancelled", 1.1f)]
	[InlineData(true, "gui: label \"Thank you!\"", 2.6f)]
	public void Sharing_TellsThePlayTimeThenGoesBackToLevelOne(bool succeeds, string shown, float wait)
	{
		using GameRun run = new GameRun("end_screen", "{\"ints\":{\"CurrentLevel\":14},\"floats\":{\"TotalGameTime\":725}}");
		ShareService.Succeeds = succeeds;
		run.Do("wait 0.1", "tap Facebook Button", "wait 0.5");
		Assert.Contains(shown, run.Output);
		run.Do("wait " + wait);
		Assert.Equal("play_screen", run.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
	}

	[Fact]
	public void Skip_GoesBackToLevelOne()
	{
		using GameRun run = new GameRun("end_screen", GameRun.Levels(14, 14));
		run.Do("wait 0.1", "tap Skip", "wait 0.1");
		Assert.Equal("play_screen", run.Scene);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
	}

	/// <summary>
	/// The time is truncated, not rounded. 59.9 s reads 59 seconds, and 3599 s is 59.98 minutes,
	/// which reads 59. 3725 s is 62 minutes, shown as 1h with the minutes padded to 02.
	/// </summary>
	[Theory]
	[InlineData(59.9f, "You finished this difficult game in 59 seconds!")]
	[InlineData(3599f, "You finished this difficult game in 59 minutes!")]
	[InlineData(3725f, "You finished this difficult game in 1h02!")]
	public void PlayTime_IsShownInSecondsMinutesOrHours(float seconds, string subtitle)
	{
		using GameRun run = new GameRun("end_screen", "{\"floats\":{\"TotalGameTime\":" + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture) + "}}");
		run.Do("wait 0.1");
		Assert.Equal(subtitle, GameRun.Get<EndScene>("End Scene").subtitleLabel.GetComponent<GUIText>().text);
	}
}
