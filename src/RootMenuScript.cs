/*
 * Picks the first real scene at startup: the end screen once GameFinished is stored as 1,
 * otherwise the mobile menu on iOS and Android, and the PC menu elsewhere.
 */
using System;
using UnityEngine;

[Serializable]
public class RootMenuScript : MonoBehaviour
{
	public virtual void Start()
	{
		if (PlayerPrefs.GetInt("GameFinished", 0) == 1)
		{
			Application.LoadLevel("end_screen");
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			Application.LoadLevel("menu_mobile");
		}
		else
		{
			Application.LoadLevel("menu_pc");
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
