// Stand-in for the Unity player's frame loop, and the few calls that the host (example/) makes to
// drive it: scenes, frames on a fixed time step, input, clicks, pause and quit. Scripts' messages
// (Start, Update, OnGUI, OnDestroy, OnMouseDown ...) are called by name, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Game time of one frame; a fixed step, so that runs repeat.</summary>
		public const float FrameTime = 1f / 60f;

		/// <summary>Builds the scene of that name; the host registers it.</summary>
		public static Action<string> SceneLoader;

		private static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Coroutine> routines = new List<Coroutine>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static List<string> drawn = new List<string>();
		private static List<string> lastDrawn = new List<string>();
		private static string pendingScene;
		internal static double time;
		internal static int frame;

		/// <summary>The objects of the current scene, in the order they were created.</summary>
		public static IList<GameObject> SceneObjects
		{
			get { return objects.AsReadOnly(); }
		}

		public static void Configure(RuntimePlatform platform, int screenWidth, int screenHeight, string dataPath, string prefsPath)
		{
			Application.platform = platform;
			Screen.width = screenWidth;
			Screen.height = screenHeight;
			Application.dataPath = dataPath;
			PlayerPrefs.Open(prefsPath);
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		/// <summary>Ends the current scene (OnDestroy on every component) and builds the named one.</summary>
		public static void LoadScene(string name)
		{
			EndScene();
			Application.loadedLevelName = name;
			Console.WriteLine("scene: " + name);
			SceneLoader(name);
		}

		internal static void RequestScene(string name)
		{
			pendingScene = name;
		}

		private static void EndScene()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					Call(c, "OnDestroy");
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			Forget();
		}

		private static void Forget()
		{
			objects.Clear();
			routines.Clear();
			lastDrawn.Clear();
			pendingScene = null;
		}

		private static bool Live(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb)
						list.Add(mb);
			return list;
		}

		/// <summary>
		/// One frame: Start where it has not run, Update, coroutines, OnGUI, then a requested scene
		/// change.
		/// </summary>
		public static void Frame()
		{
			frame++;
			time += FrameTime;
			bool startedAny = true;
			while (startedAny)
			{
				startedAny = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (!mb.started && Live(mb))
					{
						mb.started = true;
						startedAny = true;
						Call(mb, "Start");
					}
				}
			}
			// Whatever Update or a coroutine creates waits for the next frame's Start, so one list
			// serves Update and OnGUI.
			List<MonoBehaviour> running = Behaviours().FindAll(mb => mb.started);
			foreach (MonoBehaviour mb in running)
				if (Live(mb))
					Call(mb, "Update");
			foreach (Coroutine r in routines.ToArray())
			{
				if (r.done || r.owner.destroyed || !r.owner.gameObject.activeInHierarchy)
					routines.Remove(r);
				else if (r.lastFrame != frame && (r.waitFor == null || r.waitFor.done) && time + 1e-6 >= r.wakeTime)
					Step(r);
			}
			routines.RemoveAll(r => r.done);
			drawn = new List<string>();
			foreach (MonoBehaviour mb in running)
				if (Live(mb))
					Call(mb, "OnGUI");
			foreach (string d in drawn)
				if (!lastDrawn.Contains(d))
					Console.WriteLine("gui: " + d);
			lastDrawn = drawn;
			Input.EndFrame();
			if (pendingScene != null)
				LoadScene(pendingScene);
		}

		/// <summary>Runs frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++)
				Frame();
		}

		internal static void Draw(string what)
		{
			drawn.Add(what);
		}

		/// <summary>What GUI.Label and GUI.Box drew in the last frame.</summary>
		public static IList<string> Drawn
		{
			get { return lastDrawn.AsReadOnly(); }
		}

		public static void PressKey(KeyCode key)
		{
			Input.keys.Add(key);
		}

		public static void SetTouch(Vector2 position, TouchPhase phase)
		{
			Input.current = new Touch[] { new Touch { position = position, phase = phase } };
		}

		/// <summary>A mouse click on the object: OnMouseDown on each of its scripts.</summary>
		public static bool Click(GameObject go)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				received |= Call(c, "OnMouseDown");
			return received;
		}

		/// <summary>The visible state of each of the object's components (sprite, text, alpha, enabled).</summary>
		public static IEnumerable<string> Describe(GameObject go)
		{
			foreach (Component c in go.components)
				if (c.State() is string state)
					yield return c.GetType().Name + ": " + state;
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours())
				Call(mb, "OnApplicationPause", paused);
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours())
				Call(mb, "OnApplicationQuit");
			EndScene();
		}

		/// <summary>Forgets every scene object, the clock and the input, for a new run in this process.</summary>
		public static void Reset()
		{
			Forget();
			time = 0;
			frame = 0;
			Input.EndFrame();
			Random.Seed(0);
		}

		/// <summary>Calls a script's method by name, as the engine sends its messages.</summary>
		internal static bool Call(Component c, string name, object arg = null)
		{
			if (!(c is MonoBehaviour) || c.destroyed)
				return false;
			MethodInfo m = Find(c.GetType(), name);
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception: " + e.InnerException);
			}
			return true;
		}

		private static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			if (methods.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
			methods[key] = found;
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine r = new Coroutine(owner, routine);
			Step(r);
			if (!r.done)
				routines.Add(r);
			return r;
		}

		private static void Step(Coroutine r)
		{
			r.lastFrame = frame;
			r.waitFor = null;
			r.wakeTime = 0;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Console.WriteLine("Exception: " + e);
					break;
				}
				if (!more)
				{
					r.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					r.stack.Push(nested);
					continue;
				}
				if (y is WaitForSeconds w)
					r.wakeTime = time + w.seconds;
				r.waitFor = y as Coroutine;
				return;
			}
			r.done = true;
		}
	}
}
