/*
 * Jumps straight to the play scene after storing level 1 as the current level; the touch handler
 * takes the same path.
 */
using System;
using UnityEngine;

[Serializable]
public class SkipLabel : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void SkipToGame()
	{
		Debug.Log("Skipping to game");
		PlayerPrefs.SetInt("CurrentLevel", 1);
		Application.LoadLevel("play_screen");
	}

	public virtual void OnTouchHandler()
	{
		SkipToGame();
	}

	public virtual void Main()
	{
	}
}
