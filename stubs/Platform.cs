// Stand-in for the Unity engine's platform services: Application, Input and Touch, PlayerPrefs
// (kept in a file whose path the host sets) and Resources (read from Assets/Resources).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		LinuxPlayer,
		IPhonePlayer,
		Android
	}

	public enum SystemLanguage
	{
		English,
		French,
		German,
		Spanish,
		Unknown
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; internal set; }

		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static string dataPath { get; internal set; } = "Assets";

		/// <summary>Follows the machine's UI culture, so LANG=fr_FR.UTF-8 gives French.</summary>
		public static SystemLanguage systemLanguage
		{
			get
			{
				switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
				{
					case "en": return SystemLanguage.English;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.Unknown;
				}
			}
		}

		/// <summary>The scene changes at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.RequestScene(name);
		}

		/// <summary>Nothing is rendered, so a blank placeholder image is written at the path.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(dataPath, "..", filename);
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllBytes(path, Texture2D.BlankPng());
			Debug.Log("Screenshot saved: " + filename);
		}
	}

	public enum KeyCode
	{
		Backspace,
		Delete,
		Space,
		Escape,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		B,
		C,
		K,
		N,
		R
	}

	public enum TouchPhase
	{
		Began,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>A key is down for one frame; touches are set by the host for one frame.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static Touch[] current = new Touch[0];

		internal static void EndFrame()
		{
			keys.Clear();
			current = new Touch[0];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static int touchCount
		{
			get { return current.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return current[index];
		}

		public static Touch[] touches
		{
			get { return (Touch[])current.Clone(); }
		}
	}

	/// <summary>Every change is written to the file at once, so that progress survives between runs.</summary>
	public static class PlayerPrefs
	{
		private class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		private static string path;
		private static Store store = new Store();

		internal static void Open(string file)
		{
			path = file;
			store = file != null && File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		private static void Save()
		{
			if (path != null)
				File.WriteAllText(path, JsonSerializer.Serialize(store));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return store.ints.TryGetValue(key, out int v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return store.floats.TryGetValue(key, out float v) ? v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return store.strings.TryGetValue(key, out string v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			store.ints[key] = value;
			Save();
		}

		public static void SetFloat(string key, float value)
		{
			store.floats[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			store.strings[key] = value;
			Save();
		}
	}

	/// <summary>
	/// Reads Assets/Resources by path without extension: .json and .txt give a TextAsset, .png a
	/// Texture2D or a Sprite, .controller a RuntimeAnimatorController; nothing found gives null.
	/// </summary>
	public static class Resources
	{
		private static readonly string[] extensions = { ".json", ".txt", ".png", ".controller" };

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type)
		{
			string root = Path.Combine(Application.dataPath, "Resources");
			foreach (string ext in extensions)
			{
				string file = Path.Combine(root, path + ext);
				if (File.Exists(file))
				{
					Object asset = Read(file, ext, type);
					if (asset != null)
						return asset;
				}
			}
			return null;
		}

		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> found = new List<Object>();
			string folder = Path.Combine(Application.dataPath, "Resources", path);
			if (Directory.Exists(folder))
			{
				List<string> files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
				files.Sort(StringComparer.Ordinal);
				foreach (string file in files)
				{
					Object asset = Read(file, Path.GetExtension(file), type);
					if (asset != null)
						found.Add(asset);
				}
			}
			return found.ToArray();
		}

		private static Object Read(string file, string ext, Type type)
		{
			string name = Path.GetFileNameWithoutExtension(file);
			Object asset = null;
			if (ext == ".json" || ext == ".txt")
				asset = new TextAsset { text = File.ReadAllText(file) };
			else if (ext == ".controller")
				asset = new RuntimeAnimatorController();
			else if (ext == ".png")
			{
				byte[] png = File.ReadAllBytes(file);
				// The PNG header holds the width and height, big-endian, at bytes 16 and 20.
				int w = (png[16] << 24) | (png[17] << 16) | (png[18] << 8) | png[19];
				int h = (png[20] << 24) | (png[21] << 16) | (png[22] << 8) | png[23];
				Texture2D texture = new Texture2D(w, h) { name = name };
				asset = type == typeof(Sprite) ? new Sprite { texture = texture, rect = new Rect(0f, 0f, w, h) } : texture;
			}
			if (asset == null || !type.IsInstanceOfType(asset))
				return null;
			asset.name = name;
			return asset;
		}
	}
}
