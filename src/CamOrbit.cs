using UnityEngine;

/// <summary>
/// CamOrbit 3rd person 
/// </summary>
public class CamOrbit : CameraScript {

    /// <summary>
    /// Limits applied to the target pitch in degrees. Both default to 0, which keeps the camera
    /// level until they are set.
    /// </summary>
    public float MinPitchRotation;
    public float MaxPitchRotation;

    public float SpeedYawRotation = 1f;
    public float SpeedPitchRotation = 1f;
    public float SpeedZoom = 1f;
    public float DampingRotation = 1f;
    public float DampingZoom = 1f;

    public Transform CamTarget; //object to follow 

    public float MinZoom = 5f;
    public float MaxZoom = 50f;

    public float Zoom = 10f;

    private Transform defaultCamTarget;
    private float Yaw = 0f;
    private float Pitch = 0f;
    private float TargetYaw = 0f;
    private float TargetPitch = 0f;
    private float TargetZoom;

    public override void Awake()
    {
        base.Awake();

        // Starts from the configured Zoom so the first frames do not lerp in from zero.
        TargetZoom = Zoom;
        if (CamTarget)
        {
            // Only a target assigned before Awake becomes the default. Without one, ResetTarget
            // sets CamTarget to null and UpdateCam does nothing.
            defaultCamTarget = CamTarget;
        }
    }

    public void OnActivateCamera()
    {
        ResetTarget();
    }

    public override Vector3 GetPosition()
    {
        return transform.position;
    }

    public override Vector3 GetDirection()
    {
        return transform.localEulerAngles;
    }

    public override void SetPosition(Vector3 position)
    {
        
    }

    public override void SetDirection(Vector3 rotation)
    {

    }
    /// <summary>
    /// Make cam follow target
    /// </summary>
    /// <param name="targetposition"></param>
    public void SetTarget(Vector3 targetposition)
    {
        DestroyGeneratedTarget();

        GameObject Target = new GameObject();
        Target.name = "OrbitCamTarget";
        Target.transform.position = targetposition;
        CamTarget = Target.transform;
    }
    /// <summary>
    /// Reset camera's target to default target; a generated "OrbitCamTarget" is destroyed.
    /// </summary>
    public void ResetTarget()
    {
        if (CamTarget != defaultCamTarget)
        {
            DestroyGeneratedTarget();
        }
        CamTarget = defaultCamTarget;
    }

    /// <summary>
    /// Destroys the current target only if its name contains "OrbitCamTarget", so a scene object
    /// used as the default is kept.
    /// </summary>
    private void DestroyGeneratedTarget()
    {
        if (CamTarget != null && CamTarget.name.Contains("OrbitCamTarget"))
        {
            Destroy(CamTarget.gameObject);
        }
    }

    protected override void UpdateCam()
    {
        if (CamTarget)
        {
            //setting the target angles
            TargetYaw += GetAnalogAxis(Axis.ROTATE_YAW) * SpeedYawRotation * Time.deltaTime;
            // Subtracted because a positive Euler X pitches the view down, so positive input tilts
            // it up.
            TargetPitch -= GetAnalogAxis(Axis.ROTATE_PITCH) * SpeedPitchRotation * Time.deltaTime;
            
            /**
             * Used to prevent camera from clipping and being upside down.
             */
            TargetPitch = ClampAngle(TargetPitch, MinPitchRotation, MaxPitchRotation);

            /**
             * Lerp to target angles over time to give a smooth damping effect.
             */
            Yaw = Mathf.Lerp(Yaw, TargetYaw, Time.deltaTime * DampingRotation);
            // The factor is a fraction of the remaining gap. With deltaTime 0.02 and damping 1,
            // each frame closes 2%.
            Pitch = Mathf.Lerp(Pitch, TargetPitch, Time.deltaTime * DampingRotation);

            // Set rotation.
            Quaternion rotation = Quaternion.Euler(Pitch, Yaw, 0);

            
            /**
             * Position is followed behind the camera target by 'Zoom' distance.
             */ 
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -Zoom) + CamTarget.position;

            /**
             * Set position and rotation to calculated transform.
             */
            transform.rotation = rotation;
            // With zero pitch and yaw and Zoom 10, the camera sits at target + (0, 0, -10),
            // looking along +Z.
            transform.position = position;

            // Runs after positioning, so a zoom change shows on the next frame.
            UpdateZoom();
        }
    }

    private float ClampAngle(float angle, float min, float max)
    {
        // Wraps by at most 360 once. The clamp still keeps the result within min..max.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// Subtracted, so positive ZOOM input shortens the distance to the target, within MinZoom and
    /// MaxZoom.
    /// </summary>
    private void UpdateZoom()
    {
        //set target zoom
        TargetZoom -= GetAnalogAxis(Axis.ZOOM) * SpeedZoom * Time.deltaTime;
        TargetZoom = Mathf.Clamp(TargetZoom, MinZoom, MaxZoom);
        //set actual zoom with damping effect
        Zoom = Mathf.Lerp(Zoom, TargetZoom, Time.deltaTime * DampingZoom);
    }
}
