/*
 * First-person walking camera: analog input becomes a move direction on the attached
 * CharacterMotor, yaw turns this object and pitch tilts the child CamObject, so the body stays
 * upright. Callers exchange positions at eye level, 0.7 above this transform. On activation a
 * downward ray finds the Floor layer, and a tween carries the character onto it with the motor
 * switched off.
 */
using UnityEngine;
using System.Collections;

internal class CamWalk : CameraScript
{
    private CharacterMotor motor;
    private float Pitch;
    private float Yaw;
    public float SpeedYawRotation = 0.1f;
    public float SpeedPitchRotation = 0.1f;

    public virtual void Awake()
    {
        base.Awake();
        motor = GetComponent<CharacterMotor>();
    }

    public virtual void Start()
    {
        base.Start();
    }

    public void OnActivateCamera()
    {
        this.MoveCharacterToGround();
    }

    /// <summary>
    /// Stores eye-level positions 0.7 lower, so GetPosition returns the same point: set y 10,
    /// transform sits at 9.3, get gives 10 again.
    /// </summary>
    public override void SetPosition(Vector3 position)
    {
        Vector3 pos = position;
        pos.y -= 0.7f;
        transform.position = pos;
    }
    /// <summary>
    /// The argument's x is pitch and y is yaw, the same order GetDirection returns.
    /// </summary>
    public override void SetDirection(Vector3 rotation)
    {
        Yaw = rotation.y;
        Pitch = rotation.x;
        Quaternion YawQuaternion = Quaternion.Euler(new Vector3(0, Yaw, 0));
        transform.localRotation = YawQuaternion;
        Quaternion PitchQuaternion = Quaternion.Euler(new Vector3(Pitch, 0, 0));
        CamObject.transform.localRotation = PitchQuaternion;
    }

    public override Vector3 GetPosition()
    {
        return (new Vector3(transform.position.x, transform.position.y + 0.7f, transform.position.z));
    }

    public override Vector3 GetDirection()
    {
        return new Vector3(Pitch, Yaw, 0);
    }

    protected override void UpdateCam()
    {
        // UpdatePosition clears jump and run, so the button reads must come after it.
        UpdatePosition();
        UpdateRotation();

        motor.inputJump = Input.GetButton("Jump");
        motor.inputRun = Input.GetButton("Run");
    }

    private void UpdatePosition()
    {
        float horizontalAxis = GetAnalogAxis(Axis.MOVE_X);
        float verticalAxis = GetAnalogAxis(Axis.MOVE_Z);
        Vector3 direction = new Vector3(horizontalAxis, 0, verticalAxis);

        // permite que o avatar possa andar na diagonal
        if (direction != Vector3.zero)
        {
            // Normalize, clamp the length to 1, then square it for a softer response near the
            // center: input (0.5, 0) gives (0.25, 0). Diagonal (1, 1) has length 1.41, clamps to 1
            // and stays a unit vector rather than moving faster.
            float directionLength = direction.magnitude;
            direction = direction / directionLength;
            directionLength = Mathf.Min(1, directionLength);

            directionLength = directionLength * directionLength;

            direction = direction * directionLength;
        }

        motor.inputMoveDirection = transform.rotation * direction;
        motor.inputJump = false;
        motor.inputRun = false;
    }


    private void UpdateRotation()
    {
        float yawAxis = GetAnalogAxis(Axis.ROTATE_YAW);
        float pitchAxis = GetAnalogAxis(Axis.ROTATE_PITCH);

        if (yawAxis != 0)
        {
            // Degrees added per update are axis × speed × 0.15; at the default speed 0.1 and a
            // full axis that is 0.015.
            Yaw += (yawAxis * SpeedYawRotation) * 0.15f;
            Quaternion YawQuaternion = Quaternion.Euler(new Vector3(0, Yaw, 0));
            transform.localRotation = YawQuaternion;
        }

        if (pitchAxis != 0)
        {
            Pitch -= (pitchAxis * SpeedPitchRotation) * 0.15f;
            Quaternion PitchQuaternion = Quaternion.Euler(new Vector3(Pitch, 0, 0));
            CamObject.transform.localRotation = PitchQuaternion;
        }
    }

    private void MoveCharacterToGround()
    {
        Vector3 hitPoint;
        // The ray starts 200 above, reaches 1000 and hits only the Floor layer; with no hit the
        // character stays put and the motor stays enabled.
        Vector3 origin = new Vector3(transform.position.x, transform.position.y + 200, transform.position.z);

        RaycastHit hit;
        int layerMask = 1 << LayerMask.NameToLayer("Floor");

        if (Physics.Raycast(new Ray(origin, Vector3.down), out hit, 1000, layerMask))
        {
            hitPoint = hit.point;
            hitPoint.y += 1.9f;

            // The motor is off during the tween so it cannot move the character against it; iTween
            // calls reenableMotor by name on completion, so renaming that method stops the
            // re-enable.
            gameObject.GetComponent<CharacterMotor>().enabled = false;

            // move o avatar para a altitude a do terreno
            Hashtable tweenArgs = new Hashtable();

            tweenArgs.Add("easetype", "easeInOutCubic");
            tweenArgs.Add("position", hitPoint);
            tweenArgs.Add("time", 1f);
            tweenArgs.Add("oncomplete", "reenableMotor");

            iTween.MoveTo(gameObject, tweenArgs);
        }
    }

    private void reenableMotor()
    {
        gameObject.GetComponent<CharacterMotor>().enabled = true;
    }
}
