/*
 * Creates handle objects from prefabs on request. The enum value indexes HandlePrefabs, so the
 * list order must follow the enum: finish, upper extrusion, lower extrusion. Each copy is parented
 * under HandlePanel at unit scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIVeryHandyHandleHandler : MonoBehaviour {

    public static UIVeryHandyHandleHandler Instance { get; private set; }

    public GameObject HandlePanel;
    public List<GameObject> HandlePrefabs;

    public enum HandleIndex {
        FinishHandle = 0,
        UpperExtrusionHandle,
        LowerExtrusionHandle,
        
    }

    public GameObject GetHandle(HandleIndex handleIndex) {
        var handle = Instantiate(HandlePrefabs[(int)handleIndex]) as GameObject;
        handle.transform.parent = HandlePanel.transform;
        handle.transform.localScale = Vector3.one;
        return handle;
    }

    private void Awake() {
        Instance = this;
    }


}
