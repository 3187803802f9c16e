/*
 * Each frame casts a ray from the child UI camera through the mouse position. MouseOverGui records
 * whether it hits anything on the UserInterface layer. The result is also sent to the debug
 * window, when one exists.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public Camera uiCamera;

    private void Awake()
    {
        Instance = this;
        uiCamera = GetComponentInChildren<Camera>();
    }

    public static UIController Instance { get; private set; }
    public static bool MouseOverGui { get; private set; }

    private void Update()
    {
        if (uiCamera != null)
        {
            RaycastHit castResult;
            var ray = uiCamera.ScreenPointToRay(Input.mousePosition);

            // Shifting 1 left by the layer index builds a mask holding only that layer.
            MouseOverGui = Physics.Raycast(ray.origin, ray.direction, out castResult, Mathf.Infinity,
                                           1 << LayerMask.NameToLayer("UserInterface"));

            if (DebugWindow.GetInstance() != null)
            {
                DebugWindow.GetInstance().Print("MouseOverGui", MouseOverGui.ToString());
            }
        }
    }
}
