using UnityEngine;

[RequireComponent(typeof(CameraScript))]
public class UICameraButton : TwoStateButtonTemplate {

    public string CameraLabel;

	// Use this for initialization
	void Awake () {

        // Copied once here. Later changes to the camera's Label are not picked up.
        CameraLabel = GetComponent<CameraScript>().Label;
	}

    void Start()
    {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
