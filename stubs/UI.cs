// Stand-in for Unity's UI package (UnityEngine.UI Text, Image and Button; UnityEngine.Events)
// and for the namespaces that the scripts import and do not otherwise use.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = string.Empty;
		public Font font { get; set; }
		public int fontSize { get; set; }

		internal override string State()
		{
			return "UI text \"" + text + "\"";
		}
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }

		internal override string State()
		{
			return "UI image " + (sprite ? sprite.name : "none");
		}
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private readonly List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
			{
				try
				{
					call();
				}
				catch (Exception e)
				{
					Console.WriteLine("Exception: " + e);
				}
			}
		}
	}
}

namespace UnityEngine.Analytics
{
	/// <summary>Only here so that the scripts' import of this namespace resolves.</summary>
	public static class Analytics
	{
	}
}
