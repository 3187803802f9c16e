/*
 * Keeps a label-to-value table that other scripts fill through Print on the static instance, and
 * draws it as rows in a box while the hotkey has toggled it on. The labels list is kept sorted, so
 * rows come out in alphabetical order, while the dictionary holds each label's current text.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugWindow : MonoBehaviour
{

    private static DebugWindow instance;
    private Dictionary<string, string> debugValues = new Dictionary<string, string>();
    private List<string> labels = new List<string>();

    public GUIStyle LabelStyle;
    public Rect WindowPosition;
    private bool showWindow = false;
    public KeyCode Hotkey = KeyCode.Backslash;

    public static DebugWindow GetInstance()
    {
        return instance;
    }

    public void Awake()
    {
        if (instance != null)
        {
            Debug.LogError("Multiple instances of DebugWindow found... this should not happen!");
        }

        instance = this;
    }

    public void Update()
    {

        if (Input.GetKeyDown(Hotkey))
        {
            showWindow = !showWindow;
            Debug.Log("Show debug window " + showWindow);
        }
    }

    public void OnGUI()
    {
        if (!showWindow)
        {
            return;
        }
        // The box height is 10 plus 20 per row, so three labels give a 70-pixel box.
        GUI.Box(new Rect(WindowPosition.x, WindowPosition.y, WindowPosition.width, 10 + (labels.Count * 20)),
            string.Empty);
        for (var i = 0; i < labels.Count; i++)
        {
            GUI.Label(new Rect(WindowPosition.x + 5, WindowPosition.y + 5 + (20 * i), 150, 20), labels[i] + ": ",
                LabelStyle);
            GUI.Label(new Rect(WindowPosition.x + 155, WindowPosition.y + 5 + (20 * i), 400, 20),
                debugValues[labels[i]], LabelStyle);
        }

    }

    public void Print(string label, string value)
    {
        // A null value removes the label and its row, and a null value for an unknown label does
        // nothing.
        if (value == null)
        {
            if (debugValues.ContainsKey(label))
            {
                debugValues.Remove(label);
                labels.Remove(label);
            }

            return;
        }
        // Only a new label is added to the list and re-sorted; a known label just has its value
        // replaced.
        if (!debugValues.ContainsKey(label))
        {
            labels.Add(label);
            labels.Sort();
        }
        debugValues[label] = value;

    }
}
