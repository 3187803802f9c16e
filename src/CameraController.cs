/*
 * Registers the CameraScript cameras on this object's active direct children and switches between
 * them. The cameras sit in a list, whose order drives hotkeys and NextCam, and in a label
 * dictionary holding the same objects. Start begins a delayed pass that enables the InitialCam
 * camera. Every later switch goes through ActivateCamByIndex, which disables the old camera,
 * optionally copies its pose, enables the new one and messages the listeners.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class CameraController : MonoBehaviour
{
    //from which camera the level starts
    public string InitialCam;

    //if true then keep the position when we switch cameras
    public bool KeepPosition = true;

    //enable to switch the cameras with a standard numeric key
    public bool EnableHotkeys = true;


    /// <summary>
    /// Order follows the child order in the hierarchy; CurrentCamIndex and the hotkey numbers index
    /// into it.
    /// </summary>
    protected List<CameraScript> cameras = new List<CameraScript>();
    protected Dictionary<string, CameraScript> cameraDict = new Dictionary<string, CameraScript>();
    //game objects which should be informed on camera change
    protected List<GameObject> informTheseOnCameraChange;

    private int CurrentCamIndex = 0;
   


    public static CameraController Instance { get; set; }

    public virtual void Awake() {
        Instance = this;

        foreach (Transform child in this.gameObject.transform)
        {
            CameraScript[] cs = child.gameObject.GetComponents<CameraScript>();
            foreach (CameraScript c in cs)
            {


                if (c.gameObject.activeSelf == true)
                {
                    // Labels must be unique: a repeated label is logged and that camera is left
                    // out of both collections, so the first one found wins.
                    if (cameraDict.ContainsKey(c.Label))
                    {
                        Debug.LogError("[CameraController] There is already a camera registered with label `" + c.Label + "`");
                    }
                    else
                    {
                        cameras.Add(c);
                        cameraDict.Add(c.Label, c);
                        Debug.Log("[CameraController] Camera registered: " + c.Label);
                    }
                }
            }
        }
        // Created here, so InformOnCameraChange must not be called before this Awake has run.
        informTheseOnCameraChange = new List<GameObject>();

    }

    
    IEnumerator WaitThenInitializeCams()
    {
        // By the time this resumes, the Start of each camera active at load, which records its
        // reset pose, has already run.
        yield return new WaitForSeconds(0.5f);
        
        for (int i = 0; i < cameras.Count; i++)
        {
            
            // If no label equals InitialCam, every camera ends disabled and CurrentCamIndex stays
            // 0.
            if (cameras[i].Label.Equals(InitialCam))
            {
                cameras[i].SetCamEnabled(true);
                CurrentCamIndex = i;
            }
            else
            {
                cameras[i].SetCamEnabled(false);
            }
        }
    }

    public virtual void Start()
    {
        StartCoroutine(WaitThenInitializeCams());
    }


    public virtual void Update()
    {
        if (EnableHotkeys == false)
        {
            return;
        }
        // num is the digit of the next hotkey: cameras that register hotkeys get 1 to 9 then 0 in
        // list order, e.g. if the second camera has AutoRegisterHotkey off, the third camera gets
        // key 2.
        int num = 1;
        for (int i = 0; i < cameras.Count; i++)
        {
            // The cut-off counts list indices, not assigned keys, so cameras past index 9 get no
            // key even if earlier ones skipped registration.
            if (i > 9)
            {
                Debug.Log("[" + GetType().Name + "] there are more than 10 cameras but we only have 10 numeric keys 1 -> 0");
                break;
            }

            //start with zero again
            if (num == 10)
            {
                num = 0;
            }

            string numString = num.ToString();

            if (cameras[i].AutoRegisterHotkey)
            {
                num++;
                if (Input.GetKeyDown(numString))
                {
                    ActivateCamByIndex(i);
                }

            }
        }


    }

    public void NextCam()
    {
        int next = CurrentCamIndex + 1;
        if (next >= cameras.Count)
        {
            next = 0;
        }

        ActivateCamByIndex(next);
    }

    public virtual void ActivateCamByIndex(int index)
    {
        // The outgoing camera is read before CurrentCamIndex changes, so its pose can be handed to
        // the new camera.
        CameraScript oldCam = cameras[CurrentCamIndex];
        oldCam.SetCamEnabled(false);

        CurrentCamIndex = index;
        if (KeepPosition)
        {
            cameras[CurrentCamIndex].MoveTo(oldCam);
        }

        cameras[CurrentCamIndex].SetCamEnabled(true);

        Debug.Log("[CameraController] Switching to camera " + cameras[CurrentCamIndex]);
        
        // DontRequireReceiver lets the camera object and the listeners lack these handlers without
        // error.
        cameras[CurrentCamIndex].gameObject.SendMessage("OnActivateCamera", SendMessageOptions.DontRequireReceiver);
        

        foreach (GameObject o in informTheseOnCameraChange)
        {
            // Each listener receives the newly active CameraScript as the message argument.
            o.SendMessage("CameraChanged", cameras[CurrentCamIndex], SendMessageOptions.DontRequireReceiver);
        }

    }

    public virtual void ActivateCamByLabel(string camName)
    {
        CameraScript newCam=null;
        cameraDict.TryGetValue(camName, out newCam);
        if (newCam == null)
        {
            Debug.LogError("Camera not found: "+camName);
            return;
        }
        // The dictionary and the list hold the same instances, so IndexOf finds the list position
        // that ActivateCamByIndex needs.
        int i = cameras.IndexOf(newCam);
        ActivateCamByIndex(i);
    }

    public CameraScript GetCurrentCam()
    {
        return cameras[CurrentCamIndex];
    }
    public List<CameraScript> GetCameras()
    {
        return cameras;
    }

    public void InformOnCameraChange(GameObject go)
    {
        informTheseOnCameraChange.Add(go);

    }
}
