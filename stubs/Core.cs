// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): objects and their components, parenting and active state,
// SendMessage and coroutines. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string name_;

		/// <summary>A component's name is its object's name.</summary>
		public string name
		{
			get { return this is Component c && c.gameObject != null ? c.gameObject.name : name_; }
			set { name_ = value; }
		}

		internal bool destroyed;

		/// <summary>An object is false once it is null or destroyed, as in the engine.</summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static Object Instantiate(Object original)
		{
			if (ReferenceEquals(original, null))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Object copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool activeSelf_ = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			Engine.Register(this);
			Attach(new Transform());
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public bool activeSelf
		{
			get { return activeSelf_; }
		}

		/// <summary>The child of an inactive object is inactive.</summary>
		public bool activeInHierarchy
		{
			get { return activeSelf_ && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			activeSelf_ = value;
		}

		private Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component AddComponent(Type type)
		{
			return Attach((Component)Activator.CreateInstance(type));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>Active objects of the current scene only.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects)
				if (go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		/// <summary>
		/// Calls the method on every component that has it; with no receiver an error is printed.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Call(c, methodName, value);
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		/// <summary>What the host's show command prints of this component, or null.</summary>
		internal virtual string State()
		{
			return null;
		}
	}

	public class Transform : Component
	{
		private Transform parent_;

		public Vector3 position { get; set; }

		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return parent_; }
		}

		public void SetParent(Transform p)
		{
			parent_ = p;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;

		internal override string State()
		{
			return enabled ? null : "disabled";
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine)
		{
			return StartCoroutine(routine);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	/// <summary>A running coroutine; yielding it waits until it ends.</summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double wakeTime;
		internal int lastFrame;
		internal Coroutine waitFor;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
		}
	}
}
