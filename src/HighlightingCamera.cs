/*
 * Turns hovering and clicking on objects in the Interact layer into a highlight and click
 * callbacks. Update raycasts up to 100 units each frame to find the hover target. On press it
 * records the object and the button, and on release of that same button it calls
 * triggerMouseClick, then resets the press state. OnPostRender draws the hover target again with
 * highlightMaterial.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class HighlightingCamera : MonoBehaviour
{

    public Material highlightMaterial;
    private GameObject highlightObject;
    private GameObject clickedObject;
    private string lastHit = string.Empty;
    /// <summary>
    /// -1 means no press is pending; 0 or 1 is the button that started the current press.
    /// </summary>
    private int mouseButton = -1;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        RaycastHit hit;
        int layerMask = 1 << LayerMask.NameToLayer("Interact");

        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100, layerMask))
        {

            lastHit = hit.transform.name;
            highlightObject = hit.transform.gameObject;
        }
        else
        {
            lastHit = string.Empty;
            highlightObject = null;

        }

        if (Input.GetMouseButtonDown(0) && highlightObject != null)
        {
            clickedObject = highlightObject;
            mouseButton = 0;

        }

        // If both buttons go down in the same frame, this check runs second, so the right button
        // is recorded.
        if (Input.GetMouseButtonDown(1) && highlightObject != null)
        {
            clickedObject = highlightObject;
            mouseButton = 1;
        }

        // A release always resets the press, so pressing left and releasing right fires nothing
        // and cancels the left press.
        if (Input.GetMouseButtonUp(0))
        {
            if (highlightObject != null && mouseButton == 0)
            {
                triggerMouseClick(0);
            }
            clickedObject = null;
            mouseButton = -1;


        }
        if (Input.GetMouseButtonUp(1))
        {
            if (highlightObject != null && mouseButton == 1)
            {
                triggerMouseClick(1);
            }
            clickedObject = null;
            mouseButton = -1;

        }

    }

    void OnPostRender()
    {
        if (highlightObject == null)
            return;
        renderHighlightedMaterial(highlightMaterial, highlightObject);
    }

    public static void renderHighlightedMaterial(Material mat, GameObject go)
    {
        if (!mat.SetPass(0))
            return;

        if (go == null)
            return;
        foreach (MeshFilter mf in go.GetComponentsInChildren<MeshFilter>())
        {
            if (mf.transform.gameObject.layer != LayerMask.NameToLayer("NoHighlight"))
            {
                Graphics.DrawMeshNow(mf.sharedMesh, Matrix4x4.TRS(mf.transform.position, mf.transform.rotation, mf.transform.lossyScale));
            }
        }
    }


    private void triggerMouseClick(int button)
    {
        // A click counts only if the pointer is released over the object it was pressed on: press
        // on A and release on B, and no listener runs. Each MouseClickListener on that object
        // receives the button number.
        if (clickedObject != null
            && highlightObject != null
            && clickedObject == highlightObject)
        {

            MouseClickListener[] listeners = highlightObject.GetComponents<MouseClickListener>();
            foreach (MouseClickListener listener in listeners)
            {
                listener.OnMouseClicked(button) ;
            }
        }
    }

}
