/*
 * Picks device-specific resource names from the exact current screen size, and can load sprites or
 * textures under those names through Resources.Load. GetiOSDeviceType maps Screen.width and
 * Screen.height to an iOSDeviceType. GetAssetName, LoadiOSSprite and LoadiOSTexture each call it
 * again and append a suffix such as "@2x", "~ipad", "@2x~ipad" or "@3x" to the base name.
 * Unrecognised sizes use the plain name. The instance hooks at the end have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class iOSHelper : MonoBehaviour
{
	public static iOSDeviceType GetiOSDeviceType()
	{
		int width;
		int height;
		width = Screen.width;
		height = Screen.height;
		Debug.Log("Unknown iOS device : Screen size = " + width + "x" + height);
		// Each pair is matched exactly, width first, with no swap. So a 640x960 portrait screen
		// reaches Unknown, while 1136x640 gives iPhone5.
		return (width != 960 || height != 640) ? ((width != 1136 || height != 640) ? ((width != 1334 || height != 750) ? ((width != 2208 || height != 1242) ? ((width != 1024 || height != 768) ? ((width != 2048 || height != 1536) ? ((width != 2732 || height != 2048) ? iOSDeviceType.Unknown : iOSDeviceType.iPadPro12) : iOSDeviceType.iPadRetina) : iOSDeviceType.iPad) : iOSDeviceType.iPhone6Plus) : iOSDeviceType.iPhone6) : iOSDeviceType.iPhone5) : iOSDeviceType.iPhone4;
	}

	public static string GetAssetName(string name)
	{
		iOSDeviceType ios;
		string retinaName;
		string ipadName;
		string ipadRetinaName;
		string iphone6PlusName;
		ios = iOSHelper.GetiOSDeviceType();
		retinaName = name + "@2x";
		ipadName = name + "~ipad";
		ipadRetinaName = name + "@2x~ipad";
		iphone6PlusName = name + "@3x";
		return (ios != iOSDeviceType.iPhone1to3GS) ? ((ios == iOSDeviceType.iPhone4 || ios == iOSDeviceType.iPhone5 || ios == iOSDeviceType.iPhone6) ? retinaName : ((ios != iOSDeviceType.iPad) ? ((ios == iOSDeviceType.iPadRetina || ios == iOSDeviceType.iPadPro12) ? ipadRetinaName : ((ios != iOSDeviceType.iPhone6Plus) ? name : iphone6PlusName)) : ipadName)) : name;
	}

	public static Sprite LoadiOSSprite(string name)
	{
		iOSDeviceType ios;
		string retinaName;
		string retinaName4inch;
		string ipadName;
		string ipadRetinaName;
		string iphone6PlusName;
		Sprite sprite;
		ios = iOSHelper.GetiOSDeviceType();
		retinaName = name + "@2x";
		retinaName4inch = name + "-568h@2x";
		ipadName = name + "~ipad";
		ipadRetinaName = name + "@2x~ipad";
		iphone6PlusName = name + "@3x";
		if (ios == iOSDeviceType.iPhone1to3GS)
		{
			sprite = (Sprite)Resources.Load(name, typeof(Sprite));
		}
		else if (ios == iOSDeviceType.iPhone4)
		{
			sprite = (Sprite)Resources.Load(retinaName, typeof(Sprite));
		}
		else if (ios == iOSDeviceType.iPhone5)
		{
			// Resources.Load returns null when no asset of that name and type exists, which is
			// what lets this fall back to "@2x". For example, "bg" on 1136x640 tries "bg-568h@2x"
			// and then "bg@2x".
			sprite = (Sprite)Resources.Load(retinaName4inch, typeof(Sprite));
			if (sprite == null)
			{
				sprite = (Sprite)Resources.Load(retinaName, typeof(Sprite));
			}
		}
		else
		{
			// iPhone6 uses "@2x" and iPad uses "~ipad". iPadRetina and iPadPro12 share "@2x~ipad",
			// iPhone6Plus uses "@3x", and Unknown uses the bare name. A missing asset is returned
			// as null.
			sprite = (ios != iOSDeviceType.iPhone6) ? ((ios != iOSDeviceType.iPad) ? ((ios == iOSDeviceType.iPadRetina || ios == iOSDeviceType.iPadPro12) ? (Sprite)Resources.Load(ipadRetinaName, typeof(Sprite)) : ((ios != iOSDeviceType.iPhone6Plus) ? (Sprite)Resources.Load(name, typeof(Sprite)) : (Sprite)Resources.Load(iphone6PlusName, typeof(Sprite)))) : (Sprite)Resources.Load(ipadName, typeof(Sprite))) : (Sprite)Resources.Load(retinaName, typeof(Sprite));
		}
		return sprite;
	}

	/// <summary>
	/// Chooses names exactly as LoadiOSSprite does but loads a Texture. Only the iPhone5 branch has
	/// a fallback, so every other device gets null when its variant is absent.
	/// </summary>
	public static Texture LoadiOSTexture(string name)
	{
		iOSDeviceType ios;
		string retinaName;
		string retinaName4inch;
		string ipadName;
		string ipadRetinaName;
		string iphone6PlusName;
		Texture texture;
		ios = iOSHelper.GetiOSDeviceType();
		retinaName = name + "@2x";
		retinaName4inch = name + "-568h@2x";
		ipadName = name + "~ipad";
		ipadRetinaName = name + "@2x~ipad";
		iphone6PlusName = name + "@3x";
		if (ios == iOSDeviceType.iPhone1to3GS)
		{
			texture = (Texture)Resources.Load(name, typeof(Texture));
		}
		else if (ios == iOSDeviceType.iPhone4)
		{
			texture = (Texture)Resources.Load(retinaName, typeof(Texture));
		}
		else if (ios == iOSDeviceType.iPhone5)
		{
			texture = (Texture)Resources.Load(retinaName4inch, typeof(Texture));
			if (texture == null)
			{
				texture = (Texture)Resources.Load(retinaName, typeof(Texture));
			}
		}
		else if (ios == iOSDeviceType.iPhone6)
		{
			texture = (Texture)Resources.Load(retinaName, typeof(Texture));
		}
		else if (ios == iOSDeviceType.iPad)
		{
			Debug.Log("ipad name = " + ipadName);
			texture = (Texture)Resources.Load(ipadName, typeof(Texture));
		}
		else
		{
			texture = (ios == iOSDeviceType.iPadRetina || ios == iOSDeviceType.iPadPro12) ? (Texture)Resources.Load(ipadRetinaName, typeof(Texture)) : ((ios != iOSDeviceType.iPhone6Plus) ? (Texture)Resources.Load(name, typeof(Texture)) : (Texture)Resources.Load(iphone6PlusName, typeof(Texture)));
		}
		return texture;
	}

	/// <summary>
	/// Start, Update and Main are virtual with empty bodies, so this class does no per-frame work
	/// of its own.
	/// </summary>
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
