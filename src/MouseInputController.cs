/*
 * Reads the mouse wheel and mouse motion each frame and forwards them to the CameraScript on the
 * same object, with each button mapped in the inspector to movement, rotation or nothing. Input is
 * zeroed while UIController.MouseOverGui is true. Wheel zoom sends zero only once after scrolling
 * stops, while motion for the no-button mapping is sent every frame, zeros included.
 */
using UnityEngine;

public class MouseInputController : MonoBehaviour {

    /// <summary>
    /// NONE makes SetControlType do nothing; MOVEMENT sends X to MOVE_X and Y to MOVE_Z; ROTATION
    /// sends X to yaw and Y to pitch.
    /// </summary>
    public enum ControlType {NONE, MOVEMENT, ROTATION};

    public ControlType LeftButtonControlType;
    public ControlType RightButtonControlType;
    public ControlType NoButtonControlType;
    /// <summary>
    /// When true both mouse axes are negated before any mapping, so movement and rotation flip
    /// together.
    /// </summary>
    public bool Inverted;

    private CameraScript cameraScript;
    private float lastScroll;

    private void Awake()
    {
        cameraScript = GetComponent<CameraScript>();
    }
	
	// Update is called once per frame
    private void Update()
    {
        InputZooming();

        InputMouseMovement();
    }

    private void InputZooming()
    {
        //Zooming
        float scroll = Input.GetAxis("Mouse ScrollWheel");

        // Zeroing rather than returning still lets the single zero go out if scrolling was active
        // when the cursor moved onto the GUI.
        if (UIController.MouseOverGui)
        {
            scroll = 0f;
        }

        // Zero is sent only on the first idle frame after scrolling, as the keyboard does.
        if (scroll == 0)
        {
            //was still zooming last frame
            if (lastScroll != 0f)
            {
                cameraScript.SetAnalogAxis(CameraScript.Axis.ZOOM, scroll);
            }
        }
        else
        {
            cameraScript.SetAnalogAxis(CameraScript.Axis.ZOOM, scroll);
        }

        lastScroll = scroll;
    }

    private void InputMouseMovement()
    {
        float mouseX = Input.GetAxis("Mouse X");
        float mouseY = Input.GetAxis("Mouse Y");

        if (UIController.MouseOverGui)
        {
            mouseX = 0;
            mouseY = 0;
        }

        if (Inverted)
        {
            mouseX = mouseX * -1;
            mouseY = mouseY * -1;
        }

        // The no-button mapping is sent first and a held button's mapping after it in the same
        // frame; if both buttons share a type, the right button's values are the last sent.
        SetControlType(NoButtonControlType, mouseX, mouseY);
        if (Input.GetMouseButton(0))
        {
            SetControlType(LeftButtonControlType, mouseX, mouseY);
        }
        // On the release frame GetMouseButton is already false, so only this call runs, sending
        // zeros to whatever the button was driving.
        if (Input.GetMouseButtonUp(0))
        {
            SetControlType(LeftButtonControlType, 0, 0);
        }
        if (Input.GetMouseButton(1))
        {
            SetControlType(RightButtonControlType, mouseX, mouseY);
        }
        if (Input.GetMouseButtonUp(1))
        {
            SetControlType(RightButtonControlType, 0, 0);
        }
    }

    private void SetRotation(float mouseX, float mouseY)
    {
        cameraScript.SetAnalogAxis(CameraScript.Axis.ROTATE_YAW, mouseX);
        cameraScript.SetAnalogAxis(CameraScript.Axis.ROTATE_PITCH, mouseY);
    }

    private void SetMovement(float mouseX, float mouseY)
    {
        cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_X, mouseX);
        cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_Z, mouseY);
    }

    private void SetControlType(ControlType controlType, float mouseX, float mouseY)
    {
        switch (controlType)
        {
            case (ControlType.MOVEMENT):
                {
                    SetMovement(mouseX, mouseY);

                    break;
                }

            case (ControlType.ROTATION):
                {
                    SetRotation(mouseX, mouseY);

                    break;
                }

            default:
                {
                    break;
                }
        }
    }
}
