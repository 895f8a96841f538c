/*
 * While editor mode is on, a mouse click on this object passes the object's name to the assigned
 * Globals instance as the selected control.
 */
using System;
using UnityEngine;

[Serializable]
public class EditorObjSelectorScript : MonoBehaviour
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
            globals.OnEditorModeSelectorControlClick(this.gameObject.name);
    }

    public virtual void Main()
    {
    }
}
