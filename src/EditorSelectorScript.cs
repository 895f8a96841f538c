/*
 * Clicking this object loads the scene named "editor", with no check of the editor-mode flag.
 */
using System;
using UnityEngine;

[Serializable]
public class EditorSelectorScript : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        Application.LoadLevel("editor");
    }

    public virtual void Main()
    {
    }
}
