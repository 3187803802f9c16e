/*
 * Builds a radio button group with one button per camera known to CameraController, and keeps the
 * selected button and the active camera in step. camLabelList holds the label of each created
 * button in the same order as the group, so a button index maps to a camera label. Pressing a
 * button activates that camera by label, and CameraChanged moves the selection to the current
 * camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIGroupCamera : MonoBehaviour
{

    public UIRadioButtonGroup radioButtonGroup = null;
    private List<string> camLabelList;

    private void Awake()
    {
        camLabelList = new List<string>();
        // Awake runs before OnEnable, so the group is resolved here before the event subscription
        // uses it.
        if (radioButtonGroup == null)
        {
            radioButtonGroup = GetComponentInChildren<UIRadioButtonGroup>();
        }

    }

    // Use this for initialization
    private void Start()
    {

        if (CameraController.Instance != null)
        {
            // Create Camera Buttons
            List<CameraScript> cameras = CameraController.Instance.GetCameras();
            for (int i = 0; i < cameras.Count; i++)
            {
                
                CreateCameraButton(cameras[i]);
            }

            // Activate current Camera
            radioButtonGroup.ActivateButtonWithIndex(GetIndexOf(camLabelList, CameraController.Instance.GetCurrentCam().Label),
                false);

            //Call explicit the CameraController to make things stable, even if the current index didn't change.
            CameraController.Instance.InformOnCameraChange(this.gameObject);
        }
        else
        {
            Debug.LogError("No CameraController found, will not create CameraGUI");
        }
    }

    private void OnEnable()
    {
        radioButtonGroup.OnButtonActivated += OnButtonPressed;
    }

    private void OnDisable()
    {
        radioButtonGroup.OnButtonActivated -= OnButtonPressed;
    }

    private void OnButtonPressed(int index)
    {

        // Activation is skipped when the pressed button already matches the current camera, so
        // selecting it again does nothing.
        if (GetCurrentCameraIndex() != index)
        {
            CameraController.Instance.ActivateCamByLabel(camLabelList[index]);
        }

    }



    private void CameraChanged(CameraScript camera)
    {
        if (GetCurrentCameraIndex() != radioButtonGroup.activeButtonIndex)
        {
            radioButtonGroup.ActivateButtonWithIndex(GetIndexOf(camLabelList, 
                CameraController.Instance.GetCurrentCam().Label),false);
        }

    }


    private void CreateCameraButton(CameraScript camera)
    {
        UICameraButton cameraButton = camera.GetComponent<UICameraButton>();
        if (cameraButton == null) {
            // A camera without a UICameraButton gets no button and no label entry, so the list and
            // group indices stay aligned.
            Debug.LogError("No UICameraButton attached on camera " + camera.Label);
            return;
        }
        GameObject buttonObj = UIFactory.Instance.CreateTwoStateButton(cameraButton, radioButtonGroup.transform);
        radioButtonGroup.AddButton(buttonObj.GetComponent<UITwoStateButton>());
        camLabelList.Add(camera.Label);

    }


    private int GetCurrentCameraIndex()
    {
        return GetIndexOf(camLabelList, CameraController.Instance.GetCurrentCam().Label);
    }

    private int GetIndexOf(List<string> array, string value)
    {
        // Linear search that returns the first equal label: for ["A", "B"], "B" gives 1, and a
        // null or absent value gives -1.
        if (value == null) return -1;

        for (int i = 0; i < array.Count; i++)
        {
            if (array[i].Equals(value))
            {
                return i;
            }
        }

        return -1;
    }


}
