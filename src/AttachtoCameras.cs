/*
 * Links a color picker to every camera in the scene. Awake gives each camera's
 * RaycastForColorPicker a reference to this object, and OnVal passes the picker to all of them so
 * the clicked tunnel object takes the picked color.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttachtoCameras : MonoBehaviour
{
    public static CameraScript[] cs;
    public UIColorPicker thisColorPicker;
    

    private List<RaycastForColorPicker> raycasters = new List<RaycastForColorPicker>();
    void Awake()
    {
        thisColorPicker = GetComponent<UIColorPicker>();
        cs = FindObjectsOfType<CameraScript>();
        foreach (CameraScript c in cs)
        {
            RaycastForColorPicker raycast = c.gameObject.GetComponent<RaycastForColorPicker>();
            raycast.colorpick = this.transform.gameObject;
            raycasters.Add(raycast);
        }
    }

    public void OnVal()
    {
        foreach (RaycastForColorPicker thisRay in raycasters)
        {

            Debug.Log("OnVal");
            thisRay.Change(thisColorPicker);

        }
    }
}
