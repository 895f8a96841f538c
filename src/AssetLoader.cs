/*
 * Loads resolution-specific variants of sprites, textures and animator controllers for the current
 * platform, and sets the main camera's orthographic size at startup. Loading adds a suffix to each
 * asset name. On iOS the name goes through iOSHelper, on Android it uses the static
 * android_suffix, and elsewhere it always uses "@2x~ipad". Start chooses android_suffix,
 * boardRatio and android_board_height from the screen height. On Android, loads made before Start
 * runs still get the default "@2x~ipad" suffix.
 */
using UnityEngine;

[System.Serializable]
public class AssetLoader : MonoBehaviour {
	static public float android_board_height;

	public static float boardRatio = 1;
	public static string android_suffix = "@2x~ipad";
	public static bool android_pixel_perfect = true;

	/// <summary>
	/// Resources.Load with an "as Sprite" cast gives null when no sprite exists at the suffixed
	/// path, so a missing variant shows up as a null result, not an exception.
	/// </summary>
	public static Sprite LoadSprite(string name) {
		// http://docs.unity3d.com/ScriptReference/Sprite.html
		// "You need to load these assets with Resources.Load and it returns an instance of type Texture and you must cast this result to Sprite."
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return iOSHelper.LoadiOSSprite(name);
		} else if (Application.platform == RuntimePlatform.Android) {
			return Resources.Load(name + android_suffix, typeof(Sprite)) as Sprite;
		} else {
			return Resources.Load(name + "@2x~ipad", typeof(Sprite)) as Sprite;
		}
	}

	public static Texture LoadTexture(string name) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return iOSHelper.LoadiOSTexture(name);
		} else if (Application.platform == RuntimePlatform.Android) {
			return Resources.Load(name + android_suffix, typeof(Texture)) as Texture;
		} else {
			return Resources.Load(name + "@2x~ipad", typeof(Texture)) as Texture;
		}
	}

	/// <summary>
	/// Each branch passes the loaded controller through Instantiate, so every caller gets its own
	/// copy. On iOS the file name comes from iOSHelper.GetAssetName instead of a suffix.
	/// </summary>
	public static RuntimeAnimatorController LoadAnimationController(string name) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			string n = iOSHelper.GetAssetName(name);
			
			RuntimeAnimatorController controller = 
				Instantiate(Resources.Load("Animations/" + n)) as RuntimeAnimatorController;
			return controller;
		} else if (Application.platform == RuntimePlatform.Android) {
			RuntimeAnimatorController controller = 
				Instantiate(Resources.Load("Animations/" + name + android_suffix)) as RuntimeAnimatorController;
			return controller;
		} else {
			RuntimeAnimatorController controller = 
				Instantiate(Resources.Load("Animations/" + name + "@2x~ipad")) as RuntimeAnimatorController;
			return controller;
		}
	}

	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			iOSDeviceType dt = iOSHelper.GetiOSDeviceType();
			Debug.Log("Device Type = " + dt);
			// Device types not tested here leave boardRatio at its initial value of 1.
			if (dt == iOSDeviceType.iPad || dt == iOSDeviceType.iPadRetina)
				boardRatio = 0.75130206f;
			if (dt == iOSDeviceType.iPadPro12)
				boardRatio = 0.56347656f;
			if (dt == iOSDeviceType.iPhone6)
				boardRatio = 0.85333335f;
			if (dt == iOSDeviceType.iPhone6Plus)
				boardRatio = 0.8856683f;

		}
		if (Application.platform == RuntimePlatform.Android) {
			// fullsize width, height, suffix
			int[] V_WIDTH = new int[] {1524, 846, 762, 423};
			int[] V_HEIGHT = new int[] {1144, 636, 572, 318};
			string[] V_SUFFIX = new string[] {"@2x~ipad", "@2x", "@~ipad", ""};
			
			int WIDTH = 2048; // px, leave at 2048 for default aspect ratio=4/3 device
			int index = 0;
			int pivot_index = 0;
			android_suffix = "";

			bool over_suffix = false;
			// WIDTH is 2048, which is at least every V_WIDTH entry, so only Screen.height decides
			// the match. The first, largest variant that fits wins. Example: with a height of
			// 1200, index 0 matches and boardRatio is 1144/1200 = 0.953. If the height is below
			// 318, nothing matches and the suffix stays "".
			for (index = 0; index < V_SUFFIX.Length; index++) {
				if (WIDTH >= V_WIDTH[index] && Screen.height >= V_HEIGHT[index]) {
					android_suffix = V_SUFFIX[index];
					boardRatio = V_HEIGHT[index];
					boardRatio /= Screen.height;
					pivot_index = index - 1;

					android_pixel_perfect = true;
					if (boardRatio < 0.8f) {
						over_suffix = true;
					}
					break;
				}
			}
			// When the chosen variant would fill less than 80% of the height, the next larger
			// variant is used and scaled instead. Example: with a height of 800, index 1 gives
			// 636/800 = 0.795, so the code switches to index 0 ("@2x~ipad", board height 1144). If
			// index 0 itself is under 0.8, pivot_index is -1 and nothing changes.
			if (over_suffix && pivot_index >= 0) {
				android_pixel_perfect = false;
				android_suffix = V_SUFFIX[pivot_index];
				boardRatio = 1f; // non used
				android_board_height = V_HEIGHT[pivot_index];
			}

		}
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Half the screen height divided by 100. For example, a 1200-pixel screen gives a size
			// of 6.
			Camera.main.orthographicSize = Screen.height / 100f / 2; // pixel perfect
		}
		if (Application.platform == RuntimePlatform.Android) {
			if (android_pixel_perfect)
				Camera.main.orthographicSize = Screen.height / 100f / 2; // pixel perfect
			else
				Camera.main.orthographicSize = android_board_height / 100f / 2; // SD and pivot in x
		}
		Debug.Log("Screen size = " + Screen.width + "x" + Screen.height);
		Debug.Log("Board ratio = " + boardRatio);
		Debug.Log("Ortho size = " + Camera.main.orthographicSize);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
