/*
 * Base for switchable cameras: subclasses read and write position and direction and move the
 * camera in UpdateCam, while this class sets per-layer cull distances, keeps the starting pose for
 * ResetCamera, caches frustum planes per frame and stores axis values.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CameraScript : MonoBehaviour
{

    public string Label = "Camera";
    public bool AutoRegisterHotkey = true;
    public GameObject CamObject;
    protected Vector3 initialPosition;
    protected Vector3 initialRotation;

    public enum Axis { UNKNOWN=0, MOVE_X, MOVE_Y, MOVE_Z, ROTATE_YAW, ROTATE_PITCH, ZOOM }



    // Use this for initialization
    public virtual void Awake () {
        if (CamObject == null)
        {
            CamObject = this.gameObject;
        }

        analogAxis = new Dictionary<CameraScript.Axis, float>();
        booleanAxis = new Dictionary<CameraScript.Axis, bool>();



        //define what will be culled
        float[] cullSettings = new float[32];
        // A distance of 0 leaves that layer culled at the camera's far clip plane; only the four
        // detail layers below get shorter limits.
        for (int i = 0; i < cullSettings.Length; i++)
        {
            cullSettings[i] = 0;
            // Default all layer to nothing
        }
        // Each of these layers must exist, since NameToLayer returns -1 for an unknown name and
        // that is not a valid index.
        cullSettings[LayerMask.NameToLayer("Detail_Small")] = CullDetailSmall;
        cullSettings[LayerMask.NameToLayer("Detail_Medium")] = CullDetailMedium;
        cullSettings[LayerMask.NameToLayer("Detail_Large")] = CullDetailLarge;
        cullSettings[LayerMask.NameToLayer("Detail_ExtraLarge")] = CullDetailExtraLarge;

        CamObject.camera.layerCullDistances = cullSettings;

        // False measures cull distance along the view axis rather than straight-line distance from
        // the camera.
        CamObject.camera.layerCullSpherical = false;


    }
	
    public virtual void Start() {
        //when the level starts use these positions
        initialPosition = GetPosition();
        initialRotation = GetDirection();
    }

    public void SetCamEnabled(bool e) {
        // Deactivating the GameObject also stops this component's Update and LateUpdate until it
        // is enabled again.
        this.gameObject.SetActive(e);
    }


    public abstract Vector3 GetPosition();
    public abstract Vector3 GetDirection();


    public abstract void SetPosition(Vector3 position);
    public abstract void SetDirection(Vector3 rotation);

    public virtual void MoveTo(CameraScript otherCam) {
        SetPosition(otherCam.GetPosition());
        SetDirection(otherCam.GetDirection());
    }


    public virtual void ResetCamera() {
        SetPosition(initialPosition);
        SetDirection(initialRotation);
    }

    private Plane[] frustrumPlanes;

    /// <summary>
    /// Planes come from Camera.main, not CamObject, and are computed at most once per frame, after
    /// Update clears the cache.
    /// </summary>
    public Plane[] GetFrustrumPlanes()
    {
        if (frustrumPlanes == null)
        {
            frustrumPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
        }
        return frustrumPlanes;
    }




    protected void Update( )
    {
        //will be calculated later when needed
        frustrumPlanes = null;
    }

    /// <summary>
    /// Running the subclass move in LateUpdate lets it see axis values set during any script's
    /// Update this frame.
    /// </summary>
    protected void LateUpdate() {
        UpdateCam();
    }


    

    



    #region Axis

    protected abstract void UpdateCam();

    private Dictionary<Axis, bool> booleanAxis;
    private Dictionary<Axis, float> analogAxis;

    /// <summary>
    /// Unset axes read as inactive and unset analog axes read as 0; both dictionaries exist only
    /// after Awake.
    /// </summary>
    public bool IsAxisAvtive(Axis axis)
    {
        if (!booleanAxis.ContainsKey(axis))
        {
            return false;
        }
        return booleanAxis[axis];

    }
    
    public float GetAnalogAxis(Axis axis)
    {
        if (!analogAxis.ContainsKey(axis))
        {
            return 0.0f;
        }
        return analogAxis[axis];
    }


    public void SetAxisActive(Axis axis, bool activated)
    {
        booleanAxis[axis] = activated;
    }

    public void SetAnalogAxis(Axis axis, float value)
    {
        analogAxis[axis] = value;
    }
    #endregion

    #region CullSettingDefinition
    private float CullDetailSmall = 25f;
    private float CullDetailMedium = 80f;
    private float CullDetailLarge = 130f;
    private float CullDetailExtraLarge = 250f;
    #endregion
}
