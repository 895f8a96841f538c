/*
 * Clicking this object while editor mode is on makes the assigned Globals instance save the edited
 * level to a file.
 */
using System;
using UnityEngine;

[Serializable]
public class EditorSaveButtonScript : MonoBehaviour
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
            globals.SaveEditorLevelToFile();
    }

    public virtual void Main()
    {
    }
}
