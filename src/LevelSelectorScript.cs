/*
 * Turns a clicked text label into a level launch: the label text is saved under ForceLevelName,
 * editor mode is cleared, then play_screen loads.
 */
using UnityEngine;

[System.Serializable]
public class LevelSelectorScript : MonoBehaviour
{
	public LevelSelectorScript ()
	{
	}

	public virtual void Start ()
	{
	}

	public virtual void Update ()
	{
	}

	public virtual void OnMouseDown ()
	{
		LaunchLevel ();
	}

	public virtual void LaunchLevel ()
	{
		Globals.editor_mode = false;
		PlayerPrefs.SetString ("ForceLevelName", this.gameObject.GetComponent<GUIText> ().text);
		Application.LoadLevel ("play_screen");
	}

	public virtual void Main ()
	{
	}
}
