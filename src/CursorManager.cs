/*
 * Publishes itself as Instance on Start and applies the first configured cursor. SetCursor looks
 * up a descriptor by index and does nothing for an index at or past the end of Cursors.
 */
using System;
using UnityEngine;

/// <summary>
///     Sets the mouse cursor from a list of configured cursors.
/// </summary>
public class CursorManager : MonoBehaviour {

    public static CursorManager Instance;

    [Serializable]
    public class CursorDescriptor {
        public Texture2D Cursor;
        public Vector2 Hotspot = Vector2.zero;
    }

    public CursorDescriptor[] Cursors;

    private void Start() {
        CursorManager.Instance = this;
        SetCursor(0);
    }

    public void SetCursor(int id) {
        if(id < Cursors.Length) {
            Cursor.SetCursor(Cursors[id].Cursor, Cursors[id].Hotspot, CursorMode.Auto);
        }
    }

}
