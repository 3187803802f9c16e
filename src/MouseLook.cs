/*
 * Rotates the object from mouse movement while the left button is held, plus a one-frame offset
 * that other code can write into remoteRotation. The axes setting picks yaw, pitch or both, and
 * pitch is accumulated in rotationY and clamped to minimumY..maximumY.
 */
using UnityEngine;

[System.Obsolete("Use MouseInputController if possible")]
public class MouseLook : MonoBehaviour
{
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes;

    public Vector2 remoteRotation;

    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float minimumY = -60F;
    public float maximumY = 60F;

    /// <summary>
    /// Pitch in degrees, applied negated as the x Euler angle.
    /// </summary>
    float rotationY = 0F;

    void Update()
    {

        float ipHorizontal = 0.0f;
        if (Input.GetMouseButton(0))
        {
            ipHorizontal = Input.GetAxis("Mouse X");
        }

        float ipVertical = 0.0f;

        if (Input.GetMouseButton(0))
        {
            ipVertical = Input.GetAxis("Mouse Y");
        }

        if (axes == RotationAxes.MouseXAndY)
        {

            // Yaw is read back from the transform each frame, so it is neither accumulated nor
            // clamped here.
            float rotationX = transform.localEulerAngles.y + (ipHorizontal + remoteRotation.x) * sensitivityX;


            rotationY += (ipVertical + remoteRotation.y) * sensitivityY;
            // With rotationY at 55, input 0.5 and sensitivity 15, the sum is 62.5, which clamps to
            // 60 and gives an x angle of -60.
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX)
        {
            transform.Rotate(0, (ipHorizontal + remoteRotation.x) * sensitivityX, 0);
        }
        else
        {
            rotationY += (ipVertical + remoteRotation.y) * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

            transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
        }

        // Clearing the offset here makes any remoteRotation value apply for exactly one frame.
        remoteRotation = new Vector2(0, 0);
    }

    void Start()
    {

        if (rigidbody)
            rigidbody.freezeRotation = true;

        remoteRotation = new Vector2(0, 0);
    }

    public void setYRotation(float value)
    {
        rotationY = value;
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
        transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
    
    }
}
