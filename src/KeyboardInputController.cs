/*
 * Turns held keys and the Horizontal and Vertical input axes into camera axis values on the
 * CameraScript found on the same object. Each frame Update runs zoom, then the three move axes.
 * Every axis follows one pattern: a nonzero value is sent each frame while input is active, zero
 * is sent once on the first idle frame, then nothing until input returns.
 */
using UnityEngine;

public class KeyboardInputController : MonoBehaviour {

    /// <summary>
    /// Set by GetComponent in Awake; if the object has no CameraScript this stays null and the
    /// first SetAnalogAxis call throws.
    /// </summary>
    private CameraScript cameraScript;

    /// <summary>
    /// Each last field holds the value seen the previous frame, so a release can be detected and a
    /// single zero sent.
    /// </summary>
    private float lastHorizontal;
    private float lastVertical;
	private float lastOrthogonal;
    private float lastScroll;

    public KeyCode HotkeyZoomIn = KeyCode.KeypadPlus;
    public KeyCode HotkeyZoomOut = KeyCode.KeypadMinus;
    public KeyCode HotkeyMoveUp = KeyCode.E;
    public KeyCode HotkeyMoveDown = KeyCode.Q;

    private void Awake() {

        cameraScript = GetComponent<CameraScript>();
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//Zooming
		InputZooming();

        //Pan Left, Right, Forward, Back
        InputMovement();
	}

    private void InputZooming()
    {
        //Zooming
        float scroll = 0f;

        if (Input.GetKey(HotkeyZoomIn)) //zoom in
        {
            scroll = 0.05f;
        }
        // Checked after zoom in, so holding both keys gives -0.05, a zoom out.
        if (Input.GetKey(HotkeyZoomOut)) //zoom out
        {
            scroll = -0.05f;
        }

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

    private void InputMovement()
    {
        //Pan Left, Right, Forward, Back
        float horizontalMovement = Input.GetAxis("Horizontal");

        // GetAxis returns a value in -1..1 that can ease out over several frames under the input
        // settings, so the zero call may come a few frames after the key is released.
        if (horizontalMovement == 0)
        {
            //was panning last frame
            if (lastHorizontal != 0f)
            {
                cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_X, horizontalMovement);
            }
        }
        else
        {
            cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_X, horizontalMovement);
        }

        lastHorizontal = horizontalMovement;

        float verticalMovement = Input.GetAxis("Vertical");

        if (verticalMovement == 0)
        {
            //was panning last frame
            if (lastVertical != 0f)
            {
                cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_Z, verticalMovement);
            }
        }
        else
        {
            cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_Z, verticalMovement);
        }

        lastVertical = verticalMovement;

		//Up, Down
		float orthogonalMovement = 0f;

		if (Input.GetKey(HotkeyMoveUp))
		{
			orthogonalMovement = 1f;	
		}
		// Checked last, so holding both keys moves down with -1.
		if (Input.GetKey(HotkeyMoveDown))
		{
			orthogonalMovement = -1f;
		}
		
		if (orthogonalMovement == 0)
		{
			//was panning last frame
			if (lastOrthogonal != 0f)
			{
				cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_Y, orthogonalMovement);
			}
		}
		else
		{
			cameraScript.SetAnalogAxis(CameraScript.Axis.MOVE_Y, orthogonalMovement);
		}
		
		lastOrthogonal = orthogonalMovement;
    }
}
