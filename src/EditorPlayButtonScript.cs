/*
 * Clicking this object while editor mode is on makes the assigned Globals instance play the level
 * being edited.
 */
using System;
using UnityEngine;

[Serializable]
public class EditorPlayButtonScript : MonoBehaviour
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
        if (Globals.editor_mode)
            globals.PlayEditorLevel();
    }

    public virtual void Main()
    {
    }
}
