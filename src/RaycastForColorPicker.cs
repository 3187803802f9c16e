/*
 * While the left mouse button is held and the pointer is not over UI, casts from Camera.main
 * through the cursor up to 10000 units and keeps a hit object named with "_Tunnel" in the static
 * Obj, shared by every instance. Change writes the picked color into one of its materials.
 */
using UnityEngine;

public class RaycastForColorPicker : MonoBehaviour
{
    public GameObject colorpick;

    public static GameObject Obj;

    private Ray ray;
    private Color col;

    private RaycastHit hit;

    void Update()
    {
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButton(0) && !UICamera.isOverUI)
        {

            if (Physics.Raycast(ray, out hit, 10000))
            {
                Debug.DrawRay(ray.origin, hit.point - ray.origin);

                if (hit.transform.gameObject.name.Contains("_Tunnel"))
                {
                    Obj = hit.transform.gameObject;

                    col = Obj.GetComponent<Renderer>().material.color;
                }
            }
        }

    }

    public void Change(UIColorPicker uiColor)
    {

        

        if (this.gameObject.activeSelf && Obj && Obj.layer != LayerMask.NameToLayer("Floor"))
        {
            
            // The parent tag picks the material slot: V7 uses slot 1, V9 and V10 use slot 3, any
            // other tag uses slot 0; Obj must have a parent.
            if (Obj.transform.parent.tag == "V7")
            {
                Obj.GetComponent<Renderer>().materials[1].SetColor("_Color", uiColor.value);
            }
            else if (Obj.transform.parent.tag == "V9")
            {
                Obj.GetComponent<Renderer>().materials[3].SetColor("_Color", uiColor.value);
            }
            else if (Obj.transform.parent.tag == "V10")
            {
                Obj.GetComponent<Renderer>().materials[3].SetColor("_Color", uiColor.value);
            }
            else
            {
                Obj.GetComponent<Renderer>().materials[0].SetColor("_Color", uiColor.value);
            }

        }



    }

}
