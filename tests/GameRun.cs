using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so runs never overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A run of the game from a scene, as example/ starts it, in a folder of its own whose
/// Assets/Resources and Levels are the project's; prefs start from the JSON given.
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly string Root;
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;

	public GameRun(string scene, string prefs = "{}", string platform = "PC", int width = 1280, int height = 720)
	{
		string assets = Host.FindDataPath();
		Root = Directory.CreateTempSubdirectory("game").FullName;
		Directory.CreateDirectory(Path.Combine(Root, "Assets"));
		Directory.CreateSymbolicLink(Path.Combine(Root, "Assets", "Resources"), Path.Combine(assets, "Resources"));
		Directory.CreateSymbolicLink(Path.Combine(Root, "Levels"), Path.Combine(assets, "Resources", "Levels"));
		Directory.CreateDirectory(Path.Combine(Root, "Soluce Files"));
		File.WriteAllText(Path.Combine(Root, "prefs.json"), prefs);
		Globals.editor_mode = false;
		Globals.editor_play = false;
		AssetLoader.boardRatio = 1;
		AssetLoader.android_suffix = "@2x~ipad";
		AssetLoader.android_pixel_perfect = true;
		ShareService.Succeeds = false;
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
		Console.SetOut(output);
		Host.Start(Host.ParsePlatform(platform), width, height, Path.Combine(Root, "Assets"), Path.Combine(Root, "prefs.json"), scene);
	}

	/// <summary>Prefs with the current and highest level, and any other ints given as "key":value.</summary>
	public static string Levels(int current, int max, string more = "")
	{
		return "{\"ints\":{\"CurrentLevel\":" + current + ",\"MaxLevel\":" + max + more + "}}";
	}

	public string Output
	{
		get { return output.ToString(); }
	}

	public string Scene
	{
		get { return Application.loadedLevelName; }
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Text(string name)
	{
		return Get<GUIText>(name).text;
	}

	public void Dispose()
	{
		Engine.Quit();
		Console.SetOut(console);
		File.Delete(Path.Combine(Root, "Levels"));
		File.Delete(Path.Combine(Root, "Assets", "Resources"));
		Directory.Delete(Root, true);
		Assert.DoesNotContain("Exception:", Output);
		Assert.DoesNotContain("Error:", Output);
	}
}
