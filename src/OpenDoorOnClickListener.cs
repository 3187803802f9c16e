/*
 * Toggles the OpenDoor on the same object when OnMouseClicked reports button 1.
 */
using UnityEngine;

public class OpenDoorOnClickListener : MouseClickListener
{
    OpenDoor doorScript;

    void Awake()
    {
        doorScript = this.gameObject.GetComponent<OpenDoor>();
    }

    public override void OnMouseClicked(int button)
    {
        if (button == 1)
        {
            doorScript.OpenOrCloseDoor();
        }
    }
}
