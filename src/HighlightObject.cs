/*
 * Highlights tunnel objects under the mouse and keeps one as a click selection that drives a color
 * panel. Update raycasts from the main camera every frame and stores the hover target in
 * hitObject. While the left button is held, it copies that target into SelectedHighlight and opens
 * the panel, or clears the selection and closes the panel. OnPostRender then draws both objects
 * again with HightLightMat over the rendered frame.
 */
using UnityEngine;

public class HighlightObject : MonoBehaviour {


    public Material HightLightMat;
    private string hitName;
    public GameObject hitObject;
    public bool SelectiveHightlight=false;
    public GameObject SelectedHighlight;
    public OffGameObject OffGameObject_Ref;

    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // While the pointer is over the UI, hover is cleared and the click handling below is
        // skipped, so UI clicks leave the selection unchanged.
        if (UICamera.isOverUI == true)
        {
            hitObject = null;
            return;
        }
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

      
        if(SelectiveHightlight == true)
        {
            
            int layerMask = 1 <<LayerMask.NameToLayer("Highlight");
            // Selective mode hits only the Highlight layer, up to 100000 units; a hit whose name
            // lacks "_Tunnel" leaves the previous hover target in place.
            if (Physics.Raycast(ray, out hit, 100000, layerMask))
            {
                if(hit.transform.name.Contains("_Tunnel"))
                {
                    
                    hitName = hit.transform.name;
                    hitObject = hit.transform.gameObject;
                }

            }
           else
            {
                hitName = string.Empty;
                hitObject = null;
            }
        }
        else
        {
            if (Physics.Raycast(ray, out hit, 1000))
            {
                if (hit.transform.name.Contains("_Tunnel"))
                {
                    hitName = hit.transform.name;
                    hitObject = hit.transform.gameObject;
                }
                else
                {
                    hitName = null;
                    hitObject = null;
                }

            }
            else
            {
                hitName = string.Empty;
                hitObject = null;
            }

        }

        // GetMouseButton is true on every frame the button is held, so these calls repeat for the
        // whole press.
        if (Input.GetMouseButton(0))
        {
            if (hitObject)
            {
                OffGameObject_Ref = GameObject.FindObjectOfType(typeof(OffGameObject)) as OffGameObject;
                SelectedHighlight = hitObject;
                OffGameObject_Ref.OnColorPanel();


            }
            else
            {
                SelectedHighlight = null;
                if (OffGameObject_Ref != null)
                    OffGameObject_Ref.OffColorPanel();
            }
        }

	}

    void OnPostRender()
    {
        DrawMesh(HightLightMat, hitObject);
        DrawMesh(HightLightMat, SelectedHighlight);
    }

    public void DrawMesh(Material mat,GameObject obj)
    {
        // DrawMeshNow draws with the currently set pass, so SetPass must succeed first; children
        // on the Floor layer are not drawn.
        if (!mat.SetPass(0))
            return;

        if (obj == null)
            return;
        foreach (MeshFilter mf in obj.GetComponentsInChildren<MeshFilter>())
        {
            if (mf.transform.gameObject.layer != LayerMask.NameToLayer("Floor"))
            {
                Graphics.DrawMeshNow(mf.sharedMesh, Matrix4x4.TRS(mf.transform.position, mf.transform.rotation, mf.transform.lossyScale));
            }
        }
    }
}
