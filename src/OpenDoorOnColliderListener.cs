/*
 * Opens the same object's OpenDoor when a collider enters its trigger and closes it when one
 * leaves.
 */
using UnityEngine;

public class OpenDoorOnColliderListener : MonoBehaviour
{
    OpenDoor doorScript;

    private void Awake()
    {
        doorScript = this.gameObject.GetComponent<OpenDoor>();
    }

    private void OnTriggerEnter()
    {
        doorScript.DoOpenDoor();
    }

    private void OnTriggerExit()
    {
        doorScript.DoCloseDoor();
    }
}
