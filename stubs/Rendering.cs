// Stand-in for the Unity engine's assets, rendering, sound, animation and legacy GUI (TextAsset,
// Sprite, Texture2D, Material, SpriteRenderer, Animator, AudioSource, Camera, GUILayer, GUIText,
// GUITexture, GUI, Font, Canvas). Nothing is drawn or played: each keeps its state (sprite, colour,
// text, trigger, clip); GUI.Label and GUI.Box report what they draw, and GUILayer hit-tests the
// GUI elements' screen rectangles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public void SetPixel(int x, int y, Color color)
		{
		}

		public void Apply()
		{
		}

		/// <summary>A blank 1x1 PNG, the placeholder for what would be rendered.</summary>
		internal static byte[] BlankPng()
		{
			return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
		}
	}

	public class Sprite : Object
	{
		public Rect rect { get; internal set; }
		public Texture2D texture { get; internal set; }
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		public Material material { get; set; } = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		internal override string State()
		{
			return "sprite " + (sprite ? sprite.name : "none") + ", colour alpha " + Mathf.Format(color.a) + ", material alpha " + Mathf.Format(material.color.a);
		}
	}

	public class Animator : Behaviour
	{
		private static readonly Dictionary<int, string> names = new Dictionary<int, string>();
		private readonly HashSet<int> triggers = new HashSet<int>();
		private string last = "none";

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public static int StringToHash(string name)
		{
			int hash = 0;
			foreach (char ch in name)
				hash = hash * 31 + ch;
			names[hash] = name;
			return hash;
		}

		public void ForceStateNormalizedTime(float normalizedTime)
		{
		}

		public void SetTrigger(int id)
		{
			triggers.Add(id);
			last = names.TryGetValue(id, out string n) ? n : id.ToString();
		}

		public void ResetTrigger(int id)
		{
			triggers.Remove(id);
		}

		internal override string State()
		{
			return "animator " + (runtimeAnimatorController ? runtimeAnimatorController.name : "none") + ", last trigger " + last;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		private string played = "nothing";

		public void Play()
		{
			played = clip ? clip.name : "no clip";
		}

		internal override string State()
		{
			return "audio last played " + played;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;

		/// <summary>The first camera of the scene ("Main Camera", created first).</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneObjects)
					if (go.activeInHierarchy && go.GetComponent(typeof(Camera)) is Camera c && c.enabled)
						return c;
				return null;
			}
		}
	}

	public class GUILayer : Behaviour
	{
		/// <summary>
		/// The enabled GUI element whose screen rectangle holds the point: the highest z, then the
		/// first created.
		/// </summary>
		public GUIElement HitTest(Vector3 screenPosition)
		{
			GUIElement hit = null;
			foreach (GameObject go in Engine.SceneObjects)
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
					if (c is GUIElement e && e.enabled && e.GetScreenRect().Contains(screenPosition)
						&& (hit == null || e.transform.position.z > hit.transform.position.z))
						hit = e;
			}
			return hit;
		}
	}

	public abstract class GUIElement : Behaviour
	{
		/// <summary>The element's rectangle in screen pixels, y up.</summary>
		public abstract Rect GetScreenRect();
	}

	public enum TextAnchor
	{
		UpperLeft,
		MiddleLeft,
		MiddleCenter
	}

	public enum TextAlignment
	{
		Left,
		Center
	}

	public class GUIText : GUIElement
	{
		private readonly Material own = new Material();

		public string text { get; set; } = string.Empty;
		public Font font { get; set; }
		public int fontSize { get; set; }
		public TextAnchor anchor { get; set; }
		public TextAlignment alignment { get; set; }
		public Color color { get; set; } = Color.white;

		/// <summary>The font's material where a font is set, shared by every text in that font.</summary>
		public Material material
		{
			get { return font != null ? font.material : own; }
		}

		/// <summary>The viewport position times the screen; the size from the font size and length.</summary>
		public override Rect GetScreenRect()
		{
			int size = fontSize > 0 ? fontSize : Font.DefaultSize;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
				longest = Math.Max(longest, line.Length);
			float w = longest * Font.Advance(size);
			float h = lines.Length * size;
			float x = transform.position.x * Screen.width;
			float y = transform.position.y * Screen.height;
			if (anchor == TextAnchor.MiddleCenter)
				x -= w / 2f;
			return new Rect(x, anchor == TextAnchor.UpperLeft ? y - h : y - h / 2f, w, h);
		}

		internal override string State()
		{
			return "text \"" + text + "\", alpha " + Mathf.Format(color.a * material.color.a) + (enabled ? "" : ", disabled");
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset { get; set; }

		public override Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		internal override string State()
		{
			return "texture " + (texture ? texture.name : "none") + ", alpha " + Mathf.Format(color.a) + (enabled ? "" : ", disabled");
		}
	}

	public struct CharacterInfo
	{
		public int advance;
	}

	public class Font : Object
	{
		internal const int DefaultSize = 16;

		public Material material { get; set; } = new Material();

		public Font(string name)
		{
			this.name = name;
		}

		/// <summary>Every glyph is half as wide as the font size.</summary>
		internal static int Advance(int size)
		{
			return Math.Max(1, (size > 0 ? size : DefaultSize) / 2);
		}

		public void RequestCharactersInTexture(string characters, int size)
		{
		}

		public bool GetCharacterInfo(char ch, out CharacterInfo info, int size)
		{
			info = new CharacterInfo { advance = Advance(size) };
			return true;
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIContent
	{
		public static readonly GUIContent none = new GUIContent();
	}

	/// <summary>Immediate-mode GUI: what is drawn in OnGUI is printed when it appears or changes.</summary>
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.Draw("label \"" + text + "\"");
		}

		public static void Box(Rect position, GUIContent content, GUIStyle style)
		{
			Engine.Draw("box " + position);
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;

		internal override string State()
		{
			return "canvas group alpha " + Mathf.Format(alpha);
		}
	}
}
