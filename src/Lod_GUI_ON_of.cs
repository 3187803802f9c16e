/*
 * Draws a window of LOD and version switches and applies them to the scene by name; pressing X
 * shows or hides it. The toggle fields hold the chosen states between GUI passes, and only the DO
 * Operation button writes them to objects: for every active GameObject it sets each returned child
 * whose name contains LOD7, LOD8 or LOD9 active per L7 to L9, then sets that child's returned
 * children whose names contain V0 to V10 per the matching version toggle. Check all and UNcheck
 * all change only the toggles.
 */
using UnityEngine;
using System;

public class Lod_GUI_ON_of : MonoBehaviour
{

    GameObject[] selectedObjects;
    bool AllObjects = false;

    /// <summary>
    /// Wanted active state for children whose names contain LOD7, LOD8 and LOD9 respectively.
    /// </summary>
    bool L7 = true;
    bool L8 = true;
    bool L9 = true;

    /// <summary>
    /// One toggle per version tag, V0..V10, in the children's names.
    /// </summary>
    bool V0 = true;
    bool V1 = true;
    bool V2 = true;
    bool V3 = true;
    bool V4 = true;
    bool V5 = true;
    bool V6 = true;
    bool V7 = true;
    bool V8 = true;
    bool V9 = true;
    bool V10 = true;


    /// <summary>
    /// Read only by With_out_region_naming, for V0, V1 and V2 children.
    /// </summary>
    bool V0_WORN = true;
    bool V1_WORN = true;
    bool V2_WORN = true;

    void OnGUI()
    {

        // showWindow starts true, so the window is visible from the first frame.
        if (showWindow)
        {
            // Window id 0 and a fixed rectangle are passed on every pass; the returned rectangle
            // is not kept, so the window stays at this position.
            GUI.Window(0, new Rect(10, 250, 340, 460), DoMyWindow, "Position");
        }
    }
    void DoMyWindow(int windowID)
    {

        // Each Toggle returns the possibly clicked new state, which must be stored back or the
        // click is lost on the next GUI pass.
        GUILayout.BeginHorizontal("box");
        GUILayout.Label("Select GameObject");
        L7 = GUILayout.Toggle(L7, "LOD 7");
        L8 = GUILayout.Toggle(L8, "LOD 8");
        L9 = GUILayout.Toggle(L9, "LOD 9");

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("box");
        V0 = GUILayout.Toggle(V0, "Version 0");
        V1 = GUILayout.Toggle(V1, "Version 1");
        V2 = GUILayout.Toggle(V2, "Version 2");


        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("box");

        GUILayout.Label("_____For More Then 3 Regions With Proper Naming  _________________________________________");

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("box");
        V3 = GUILayout.Toggle(V3, "Version 3");
        V4 = GUILayout.Toggle(V4, "Version 4");
        V5 = GUILayout.Toggle(V5, "Version 5");
        V6 = GUILayout.Toggle(V6, "Version 6");
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("box");
        V7 = GUILayout.Toggle(V7, "Version 7");
        V8 = GUILayout.Toggle(V8, "Version 8");
        V9 = GUILayout.Toggle(V9, "Version 9");
        V10 = GUILayout.Toggle(V10, "Version 10");
        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("box");

        // Button returns true only in the GUI pass handling the click, so the scene scan runs once
        // per press.
        if (GUILayout.Button(" DO Operation", GUILayout.Width(300)))
        {

            ApplyToAllObjects();
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("box");

        // Only the toggle fields change here; the scene is untouched until DO Operation is
        // pressed.
        if (GUILayout.Button(" Check all", GUILayout.Width(300)))
        {

            CheckAll();
        }

        GUILayout.EndHorizontal();

        GUILayout.BeginHorizontal("box");

        if (GUILayout.Button(" UNCheck all", GUILayout.Width(300)))
        {
            UncheckAll();
        }

        GUILayout.EndHorizontal();
    }

    void ApplyToAllObjects()
    {

        // FindObjectsOfType returns only active objects, so objects already turned off are not
        // scanned as roots, while every active object, nested or not, gets a pass of its own.
        GameObject[] sceneObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

        // Every active GameObject in the scene is scanned on each press, so the cost grows with
        // scene size.
        foreach (GameObject obj in sceneObjects)
        {
            
            Transform[] lods = Extensions.GetComponentsInChildrenUpToLevel<Transform>(obj,0,true, false);

            foreach (Transform lod in lods)
            {
                // The three LOD checks are separate ifs, so a name containing more than one tag is
                // handled by each matching block in turn, and the later block's setting wins.
                if (lod.name.Contains("LOD7"))
                {
                    lod.gameObject.SetActive(L7);

                    // Version children are looked up from the LOD object with the same helper and
                    // level as the LOD lookup.
                    Transform[] versions = Extensions.GetComponentsInChildrenUpToLevel<Transform>(lod.gameObject, 0, true, false);

                    foreach (Transform version in versions)
                    {
                        // Checks are not exclusive: every tag contained in the name applies in
                        // order, so the last matching tag sets the final state, e.g. a name
                        // containing V2 and V5 ends with V5's value.
                        if (version.name.Contains("V0"))
                        {
                            version.gameObject.SetActive(V0);
                        }
                        if (version.name.Contains("V1"))
                        {
                            version.gameObject.SetActive(V1);
                        }
                        if (version.name.Contains("V2"))
                        {
                            version.gameObject.SetActive(V2);
                        }
                        if (version.name.Contains("V3"))
                        {
                            version.gameObject.SetActive(V3);
                        }
                        if (version.name.Contains("V4"))
                        {
                            version.gameObject.SetActive(V4);
                        }
                        if (version.name.Contains("V5"))
                        {
                            version.gameObject.SetActive(V5);
                        }
                        if (version.name.Contains("V6"))
                        {
                            version.gameObject.SetActive(V6);
                        }
                        if (version.name.Contains("V7"))
                        {
                            version.gameObject.SetActive(V7);
                        }
                        if (version.name.Contains("V8"))
                        {
                            version.gameObject.SetActive(V8);
                        }
                        if (version.name.Contains("V9"))
                        {
                            version.gameObject.SetActive(V9);
                        }
                        // Must stay last so "V10" names end with V10's value, not V1's.
                        if (version.name.Contains("V10"))
                        {
                            version.gameObject.SetActive(V10);
                        }
                    }
                }


                // Same version mapping as the LOD7 block, applied to LOD8 children with L8 for the
                // LOD object itself.
                if (lod.name.Contains("LOD8"))
                {
                    lod.gameObject.SetActive(L8);

                    Transform[] versions = Extensions.GetComponentsInChildrenUpToLevel<Transform>(lod.gameObject, 0, true, false);

                    foreach (Transform version in versions)
                    {
                        if (version.name.Contains("V0"))
                        {
                            version.gameObject.SetActive(V0);
                        }
                        if (version.name.Contains("V1"))
                        {
                            version.gameObject.SetActive(V1);
                        }
                        if (version.name.Contains("V2"))
                        {
                            version.gameObject.SetActive(V2);
                        }
                        if (version.name.Contains("V3"))
                        {
                            version.gameObject.SetActive(V3);
                        }
                        if (version.name.Contains("V4"))
                        {
                            version.gameObject.SetActive(V4);
                        }
                        if (version.name.Contains("V5"))
                        {
                            version.gameObject.SetActive(V5);
                        }
                        if (version.name.Contains("V6"))
                        {
                            version.gameObject.SetActive(V6);
                        }
                        if (version.name.Contains("V7"))
                        {
                            version.gameObject.SetActive(V7);
                        }
                        if (version.name.Contains("V8"))
                        {
                            version.gameObject.SetActive(V8);
                        }
                        if (version.name.Contains("V9"))
                        {
                            version.gameObject.SetActive(V9);
                        }
                        // As in the LOD7 block, this must stay after the V1 check.
                        if (version.name.Contains("V10"))
                        {
                            version.gameObject.SetActive(V10);
                        }
                    }
                }

                // Same mapping again for LOD9 children, gated by L9.
                if (lod.name.Contains("LOD9"))
                {
                    lod.gameObject.SetActive(L9);

                    Transform[] versions = Extensions.GetComponentsInChildrenUpToLevel<Transform>(lod.gameObject, 0, true, false);

                    foreach (Transform version in versions)
                    {
                        if (version.name.Contains("V0"))
                        {
                            version.gameObject.SetActive(V0);
                        }
                        if (version.name.Contains("V1"))
                        {
                            version.gameObject.SetActive(V1);
                        }
                        if (version.name.Contains("V2"))
                        {
                            version.gameObject.SetActive(V2);
                        }
                        if (version.name.Contains("V3"))
                        {
                            version.gameObject.SetActive(V3);
                        }
                        if (version.name.Contains("V4"))
                        {
                            version.gameObject.SetActive(V4);
                        }
                        if (version.name.Contains("V5"))
                        {
                            version.gameObject.SetActive(V5);
                        }
                        if (version.name.Contains("V6"))
                        {
                            version.gameObject.SetActive(V6);
                        }
                        if (version.name.Contains("V7"))
                        {
                            version.gameObject.SetActive(V7);
                        }
                        if (version.name.Contains("V8"))
                        {
                            version.gameObject.SetActive(V8);
                        }
                        if (version.name.Contains("V9"))
                        {
                            version.gameObject.SetActive(V9);
                        }
                        // Also kept after V1, for the same reason as in the LOD7 block.
                        if (version.name.Contains("V10"))
                        {
                            version.gameObject.SetActive(V10);
                        }
                    }
                }
            }  
         }
          
    }

    /// <summary>
    /// Applies the three worn-version states to every object in selectedObjects, without any LOD
    /// filtering, using the same substring rule where later matches win.
    /// </summary>
    void With_out_region_naming()
    {

        // Throws if selectedObjects is still null.
        foreach (GameObject go in selectedObjects)
        {
            Transform[] versions = Extensions.GetComponentsInChildrenUpToLevel<Transform>(go, 0, true, false);

            foreach (Transform t in versions)
            {
                // A V10 name also contains V1 and so takes V1_WORN here.
                if (t.name.Contains("V0"))
                {
                    t.gameObject.SetActive(V0_WORN);
                }
                if (t.name.Contains("V1"))
                {
                    t.gameObject.SetActive(V1_WORN);
                }
                if (t.name.Contains("V2"))
                {
                    t.gameObject.SetActive(V2_WORN);
                }
            }

        }

    }
    void Start()
    {
       
    }

    /// <summary>
    /// Flipped by the X key in Update and read in OnGUI.
    /// </summary>
    private bool showWindow=true;
    // Update is called once per frame
    void Update()
    {

        // GetKeyDown is true only in the frame the key goes down, so holding X flips the window
        // once.
        if (Input.GetKeyDown("x"))
        {
            showWindow = !showWindow;
        }
    }


    /// <summary>
    /// Turns on every LOD and version toggle; the worn toggles are not touched.
    /// </summary>
    void CheckAll()
    {
        L7=true;
        L8=true;
        L9=true;

        V0=true;
        V1=true; 
        V2=true; 
        V3=true; 
        V4=true; 
        V5=true; 
        V6=true; 
        V7=true; 
        V8=true; 
        V9=true; 
        V10=true; 


    
    }

    /// <summary>
    /// Turns every LOD and version toggle off; pressing DO Operation afterwards deactivates every
    /// matching LOD object.
    /// </summary>
    void UncheckAll()
    {
        L7 = false;
        L8 = false;
        L9 = false;

        V0 = false;
        V1 = false;
        V2 = false;
        V3 = false;
        V4 = false;
        V5 = false;
        V6 = false;
        V7 = false;
        V8 = false;
        V9 = false;
        V10 = false;
        
    }

}
