// Starts the game as the engine's player would, then reads typed commands on standard input, one a
// line, until quit or the end of input:
//   key NAME | swipe X0 Y0 X1 Y1 | tap NAME | click NAME | wait SECONDS | pause | resume | look |
//   show NAME | quit
// Options: --platform PC|Android|iPhone  --screen WxH  --scene NAME  --prefs FILE
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		string platform = "PC", screen = "1280x720", scene = "troll", prefs = null;
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			switch (args[i])
			{
				case "--platform": platform = args[i + 1]; break;
				case "--screen": screen = args[i + 1]; break;
				case "--scene": scene = args[i + 1]; break;
				case "--prefs": prefs = args[i + 1]; break;
				default:
					Console.Error.WriteLine("unknown option " + args[i]);
					return 2;
			}
		}
		string[] size = screen.Split('x');
		string dataPath = Host.FindDataPath();
		Host.Start(Host.ParsePlatform(platform), int.Parse(size[0]), int.Parse(size[1]), dataPath,
			prefs ?? Path.Combine(dataPath, "..", "playerprefs.json"), scene);
		string line;
		while ((line = Console.ReadLine()) != null && Host.Run(line))
		{
		}
		Engine.Quit();
		return 0;
	}
}

/// <summary>The host's side of the engine: starts a run and carries out the typed commands.</summary>
public static class Host
{
	/// <summary>The Assets folder, looked for upwards from the working folder, then from the program.</summary>
	public static string FindDataPath()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources")))
					return Path.Combine(d.FullName, "Assets");
		throw new DirectoryNotFoundException("no Assets/Resources folder above " + Directory.GetCurrentDirectory());
	}

	public static RuntimePlatform ParsePlatform(string name)
	{
		switch (name)
		{
			case "PC": return RuntimePlatform.LinuxPlayer;
			case "Android": return RuntimePlatform.Android;
			case "iPhone": return RuntimePlatform.IPhonePlayer;
			default: throw new ArgumentException("unknown platform " + name);
		}
	}

	public static void Start(RuntimePlatform platform, int width, int height, string dataPath, string prefsPath, string scene)
	{
		Engine.Reset();
		Engine.Configure(platform, width, height, dataPath, prefsPath);
		Engine.SceneLoader = Scenes.Build;
		Engine.LoadScene(scene);
	}

	/// <summary>Carries out one command; false once the run should end.</summary>
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
		switch (words[0])
		{
			case "key":
				Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Engine.Frame();
				break;
			case "swipe":
				string[] n = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				Swipe(new Vector2(Number(n[0]), Number(n[1])), new Vector2(Number(n[2]), Number(n[3])));
				break;
			case "tap":
				Tap(arg);
				break;
			case "click":
				Click(arg);
				break;
			case "wait":
				Engine.Run(Number(arg));
				break;
			case "pause":
				Engine.Pause(true);
				break;
			case "resume":
				Engine.Pause(false);
				break;
			case "look":
				Look();
				break;
			case "show":
				Show(arg);
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("unknown command: " + line);
				break;
		}
		return true;
	}

	private static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>One touch that begins at the first point and ends at the second in the next frame.</summary>
	public static void Swipe(Vector2 from, Vector2 to)
	{
		Engine.SetTouch(from, TouchPhase.Began);
		Engine.Frame();
		Engine.SetTouch(to, TouchPhase.Ended);
		Engine.Frame();
	}

	/// <summary>The active object of that name, else the first one showing that text.</summary>
	public static GameObject Find(string nameOrText)
	{
		GameObject go = GameObject.Find(nameOrText);
		if (go != null)
			return go;
		foreach (GameObject o in Engine.SceneObjects)
			if (o.activeInHierarchy && (o.GetComponent<GUIText>()?.text == nameOrText || o.GetComponent<Text>()?.text == nameOrText))
				return o;
		return null;
	}

	/// <summary>A tap at the centre of the object's GUI element; the game's own hit test decides.</summary>
	private static void Tap(string name)
	{
		GUIElement element = Find(name)?.GetComponent<GUIElement>();
		if (element == null)
		{
			Console.WriteLine("nothing to tap: " + name);
			return;
		}
		Vector2 centre = Centre(element);
		Swipe(centre, centre);
	}

	/// <summary>A UI Button (on the object or above it) runs its onClick; any other object gets OnMouseDown.</summary>
	private static void Click(string name)
	{
		GameObject go = Find(name);
		if (go == null)
		{
			Console.WriteLine("nothing to click: " + name);
			return;
		}
		Button button = null;
		for (Transform t = go.transform; t != null && button == null; t = t.parent)
			button = t.gameObject.GetComponent<Button>();
		if (button != null)
			button.onClick.Invoke();
		else if (!Engine.Click(go))
			Console.WriteLine("no OnMouseDown on " + name);
		Engine.Frame();
	}

	private static void Look()
	{
		foreach (GameObject go in Engine.SceneObjects)
		{
			if (!go.activeInHierarchy)
				continue;
			if (go.GetComponent<GUIText>() is GUIText t && t.enabled && t.text != string.Empty && t.color.a * t.material.color.a > 0f)
				Console.WriteLine("  " + go.name + ": \"" + t.text + "\" at " + Centre(t));
			if (go.GetComponent<GUITexture>() is GUITexture tex && tex.enabled && tex.color.a > 0f)
				Console.WriteLine("  " + go.name + ": texture " + (tex.texture ? tex.texture.name : "none") + " at " + Centre(tex));
			if (go.GetComponent<Text>() is Text ui && ui.enabled && ui.text != string.Empty)
				Console.WriteLine("  " + go.name + ": UI \"" + ui.text + "\" at " + (Vector2)go.transform.position);
		}
		foreach (string d in Engine.Drawn)
			Console.WriteLine("  gui: " + d);
	}

	private static Vector2 Centre(GUIElement e)
	{
		Rect r = e.GetScreenRect();
		return new Vector2(r.x + r.width / 2f, r.y + r.height / 2f);
	}

	private static void Show(string name)
	{
		GameObject go = Find(name) ?? FindInactive(name);
		if (go == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Console.WriteLine(go.name + ": position " + go.transform.position + (go.activeInHierarchy ? ", active" : ", inactive"));
		foreach (string state in Engine.Describe(go))
			Console.WriteLine("  " + state);
	}

	private static GameObject FindInactive(string name)
	{
		foreach (GameObject o in Engine.SceneObjects)
			if (o.name == name)
				return o;
		return null;
	}
}
