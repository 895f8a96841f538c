/*
 * Builds a level list at startup: every .json file in the Levels folder beside the data path
 * becomes a clickable GUIText label carrying a LevelSelectorScript.
 */
using UnityEngine;

[System.Serializable]
public class MenuScript : MonoBehaviour
{
	public MenuScript ()
	{
	}

	public virtual void Start ()
	{
		string path = Application.dataPath + "/../Levels/";
		string[] files = System.IO.Directory.GetFiles (path, "*.json");
		int x = 0;
		var go = default(GameObject);
		int lastSlash = 0;
		var levelName = default(string);
		foreach (string file in files) {
			x++;
			
			go = new GameObject();
			var position = go.transform.position;
			// Integer division puts columns 0.2 apart: x 1 to 11 fill the first column downward
			// from y 0.85, and x 12 starts the next column at x 0.3, y 0.9.
			position.x = 0.1f + 0.2f * (x / 12);
			go.transform.position = position;
			position = go.transform.position;
			position.y = 0.9f - 0.05f * (x % 12);
			go.transform.position = position;
			go.AddComponent(typeof(GUIText));
			lastSlash = file.LastIndexOf("/")	;
			levelName = file.Remove( 0, lastSlash+1 );
			levelName = levelName.Remove(levelName.Length-5, 5);
			go.GetComponent<GUIText>().text = levelName;
			go.GetComponent<GUIText>().fontSize = 22;
			
			go.AddComponent(typeof(LevelSelectorScript));
		}
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
