/*
 * Shows one version of the scene at a time. Each index in stateTags names a tag, objects carrying
 * that tag are collected into the list at the same index, and only the chosen index's objects are
 * set active. Buttons map to states by array position, so clicking the i-th button activates state
 * i. Start gathers the tagged objects through OnSceneLoaded and reapplies currentState.
 * OnSceneLoaded can be called again later to pick up newly loaded objects without adding
 * duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class StandaloneVersionSwitcher : MonoBehaviour
{
    public int currentState = 0;
    public string[] stateTags;
    public UIButton[] buttons;

    private List<GameObject>[] objects;
    public GameObject[] RemoveV0Objs;

    public bool useMargeVersion = false;

    private void Awake()
    {
        Instance = this;

        objects = new List<GameObject>[stateTags.Length];
        for (var i = 0; i < stateTags.Length; i++)
        {
            if (objects[i] == null)
            {
                objects[i] = new List<GameObject>();
            }

        }

        for (var i = 0; i < buttons.Length; i++)
        {
            UIEventListener.Get(buttons[i].gameObject).onClick += OnButtonClicked;
        }
    }

    private void Start()
    {
        // Objects tagged S1 are gathered once, here, rather than on each scene load, and are shown
        // or hidden on every state change.
        RemoveV0Objs = GameObject.FindGameObjectsWithTag("S1");
        Debug.Log("StandaloneVersionSwitcher registered.");

        OnSceneLoaded();
    }

    public static StandaloneVersionSwitcher Instance { get; private set; }

    private void OnButtonClicked(GameObject sender)
    {
        for (var i = 0; i < buttons.Length; i++)
        {
            if (buttons[i].gameObject == sender)
            {
                ActivateState(i);
            }
        }
    }

    public void OnSceneLoaded()
    {
        // find objects and add to lists

        for (var i = 0; i < stateTags.Length; i++)
        {
            if (objects[i] == null)
            {
                objects[i] = new List<GameObject>();
            }
            // FindGameObjectsWithTag returns only active objects, but objects hidden by an earlier
            // state stay in their lists, so they keep being switched.
            var results = GameObject.FindGameObjectsWithTag(stateTags[i]);
            if (results != null)
            {
                for (var j = 0; j < results.Length; j++)
                {
                    if (!objects[i].Contains(results[j]))
                    {
                        objects[i].Add(results[j]);
                    }
                }
            }
        }

        // Resetting state with new scene
        ActivateState(currentState);

    }

    /// <summary>
    /// Drops every tracked object whose hierarchy root is rootNode. Matches are collected first, so
    /// no list is changed while it is being walked.
    /// </summary>
    private void OnSceneUnloading(GameObject rootNode)
    {
        // remove objects associated with this scene
        for (var i = 0; i < stateTags.Length; i++)
        {
            var toRemove = new List<GameObject>();
            for (var j = 0; j < objects[i].Count; j++)
            {
                if (objects[i][j].transform.root == rootNode.transform)
                {
                    toRemove.Add(objects[i][j]);
                }
            }

            for (var j = 0; j < toRemove.Count; j++)
            {
                objects[i].Remove(toRemove[j]);
            }
        }
    }

    private void ActivateState(int state)
    {
        Debug.Log("Switching to version " + state);
        // Walks every list, so the objects of all other states are deactivated, not just those of
        // the previous state.
        for (var i = 0; i < objects.Length; i++)
        {
            if (i != state)
            {
                for (var j = 0; j < objects[i].Count; j++)
                {
                    objects[i][j].SetActive(false);
                }
            }
            else
            {
                for (var j = 0; j < objects[i].Count; j++)
                {
                    objects[i][j].SetActive(true);
                }
            }
        }

        foreach (var o in RemoveV0Objs)
        {
            // Early bird mode should hide some objects
            if (state == 6 || state == 7)
            {
                o.SetActive(false);
            }
            else
            {
                o.SetActive(true);
            }

        }
    }



}
