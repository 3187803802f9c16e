/*
 * Toggles a door by tweening its hinge between the rotation read in Awake and that rotation plus
 * RotateBy, over RotationTime seconds.
 */
using UnityEngine;

public class OpenDoor : MonoBehaviour
{
    public enum DoorState { CLOSED, OPEN };

    public float RotationTime = 0.5f;
    public GameObject RotationTarget;
    public Vector3 RotateBy;

    protected Vector3 initialRotation;
    protected Vector3 openedRotation;
    protected DoorState state = DoorState.CLOSED;

    public virtual void Awake()
    {
        if (RotationTarget == null)
        {
            // Without an assigned target, a child named Door Hinge must exist.
            RotationTarget = transform.Find("Door Hinge").gameObject;
        }

        initialRotation = RotationTarget.transform.eulerAngles;
        openedRotation = initialRotation + RotateBy;
    }

    public virtual void OpenOrCloseDoor()
    {
        if (state == OpenDoor.DoorState.CLOSED)
        {
            DoOpenDoor();
        }
        else
        {
            DoCloseDoor();
        }
    }

    public virtual void DoOpenDoor()
    {
        iTween.RotateTo(RotationTarget, openedRotation, RotationTime);
        // State flips as soon as the tween starts, not when it finishes.
        state = OpenDoor.DoorState.OPEN;
    }

    public virtual void DoCloseDoor()
    {
        iTween.RotateTo(RotationTarget, initialRotation, RotationTime);
        state = OpenDoor.DoorState.CLOSED;
    }

}
