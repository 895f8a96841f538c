/*
 * Keeps a move count as the text of a GUIText, parsed back to an integer on every increment and
 * capped at 99. UpdatePos runs after each change of text, because the text width sets where the
 * counter is centred in the screen margin to the left of the board.
 */
using UnityEngine;
using System;

[Serializable]
public class CounterScript : MonoBehaviour
{
	public Font numberFont;
	public Defines defines;
	
	public virtual void Start()
	{
		gameObject.GetComponent<GUIText>().font = numberFont;
		// Integer division, so a 1080-pixel-high screen gives a font size of 108.
		int s = Screen.height / 10;
		gameObject.GetComponent<GUIText>().fontSize = s;
		UpdatePos();
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void AddOne()
	{
		int count = int.Parse(gameObject.GetComponent<GUIText>().text);
		if(count < 99) {
			count++;
			gameObject.GetComponent<GUIText>().text = count.ToString();
			UpdatePos();
		}
	}
	
	public virtual void UpdatePos()
	{
		int bWidth = defines.GetBoardWidth();
		float tWidth = gameObject.GetComponent<GUIText>().GetScreenRect().width;
		float sWidth = Screen.width;
		// wS is the width of one side margin and wT is the gap that centres the text in it. With a
		// 1000-pixel screen, a 600-pixel board and 50-pixel-wide text, the x fraction is 75 / 1000
		// = 0.075.
		var wS = (sWidth - bWidth ) / 2;
		var wT = (wS - tWidth) / 2;
		
		var fx = wT / sWidth;
		var v = gameObject.transform.position;
		v.x = fx;
		gameObject.transform.position = v;
		
		var fy = 0.82f;
		var v2 = gameObject.transform.position;
		v2.y = fy;
		gameObject.transform.position = v2;
	}
	
	public virtual void Reset()
	{
		gameObject.GetComponent<GUIText>().text = "0";
		UpdatePos();
	}
	
	public virtual void Main()
	{
	}
}
