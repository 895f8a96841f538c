/*
 * Passes a mouse click on this object's collider to the shared Globals, which saves the moves.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveMovesScript : MonoBehaviour
{
	public Globals globals;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		globals.SaveMoves();
	}

	public virtual void Main()
	{
	}
}
