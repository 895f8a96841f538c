/*
 * Controls a GUIText hint label. It sizes the font to the screen height, shows or hides the label
 * by changing its depth and the alpha of its font material, moves it between two fixed viewport
 * heights and replaces its text.
 */
using System;
using UnityEngine;

[Serializable]
public class HintLabelScript : MonoBehaviour
{	
	// Use this for initialization
	public virtual void Start ()
	{
		// The font size is a twentieth of the screen height, so an 800-pixel screen gives 40;
		// integer division drops any remainder.
		int textSize = Screen.height / 20;
		gameObject.GetComponent<GUIText>().fontSize = textSize;
	}
	
	// Update is called once per frame
	public virtual void Update () {}
	
	public virtual void Hide ()
	{
		// Hiding pushes the label back to depth -11 with alpha 0, and Show restores depth -2 with
		// alpha 1.
		int zIndex = -11;
		Vector3 position = gameObject.transform.position;
		position.z = zIndex;
		gameObject.transform.position = position;
		float alpha = 0;
		Color color = gameObject.GetComponent<GUIText>().font.material.color;
		color.a = alpha;
		gameObject.GetComponent<GUIText>().font.material.color = color;
	}
	
	public virtual void Show ()
	{
		int zIndex = -2;
		Vector3 position = gameObject.transform.position;
		position.z = zIndex;
		gameObject.transform.position = position;
		float alpha = 1;
		Color color = gameObject.GetComponent<GUIText>().font.material.color;
		color.a = alpha;
		gameObject.GetComponent<GUIText>().font.material.color = color;
	}
	
	public virtual void MoveDown ()
	{
		// Viewport y 0.29 sits below the 0.38 used by MoveUp.
		float y_pos = 0.29f;
		Vector3 position = gameObject.transform.position;
		position.y = y_pos;
		gameObject.transform.position = position;
	}
	
	public virtual void MoveUp ()
	{
		float y_pos = 0.38f;
		Vector3 position = gameObject.transform.position;
		position.y = y_pos;
		gameObject.transform.position = position;
	}
	
	public virtual void UpdateLabel (string text)
	{
		gameObject.GetComponent<GUIText>().text = text;
	}
}
