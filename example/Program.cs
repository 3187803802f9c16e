// The start: does Unity's part. It registers and loads one scene built from the real scripts, then
// runs one frame per line of standard input (the line format is in the README) and prints the
// active camera and the GUI drawn in the last frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class ExampleScene
{
    static GameObject Make(string name, Transform parent, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>A camera object as the example's cameras are built.</summary>
    public static T Cam<T>(string label, Transform parent, Vector3 position) where T : CameraScript
    {
        GameObject go = Make(label, parent, position);
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        if (typeof(T) == typeof(CamWalk))
        {
            go.AddComponent<CharacterController>();
            go.AddComponent<CharacterMotor>();
        }
        T cam = go.AddComponent<T>();
        cam.Label = label;
        go.AddComponent<KeyboardInputController>();
        var mouse = go.AddComponent<MouseInputController>();
        mouse.LeftButtonControlType = MouseInputController.ControlType.ROTATION;
        mouse.RightButtonControlType = MouseInputController.ControlType.MOVEMENT;
        var button = go.AddComponent<UICameraButton>();
        string icon = label.ToLowerInvariant();
        button.ActiveIcon = icon + "_on";
        button.InactiveIcon = icon + "_off";
        button.HoverIcon = icon + "_hover";
        button.PressedIcon = icon + "_pressed";
        return cam;
    }

    /// <summary>The objects of the example's level.</summary>
    public static void Build()
    {
        int ui = LayerMask.NameToLayer("UserInterface");

        var controller = Make("Cameras", null, Vector3.zero).AddComponent<CameraController>();
        controller.InitialCam = "Fly";
        Cam<CamFly>("Fly", controller.transform, new Vector3(0, 2, -10));
        var target = Make("Orbit Target", null, Vector3.zero);
        Cam<CamOrbit>("Orbit", controller.transform, new Vector3(0, 2, -10)).CamTarget = target.transform;
        Cam<CamWalk>("Walk", controller.transform, new Vector3(0, 5, -5));

        var floor = Make("Floor", null, new Vector3(0, -0.5f, 0));
        floor.layer = LayerMask.NameToLayer("Floor");
        floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        // An orthographic UI camera that shows one world unit per pixel, far from the world.
        var uiCam = Make("UI Camera", null, new Vector3(0, -1000, 0));
        uiCam.layer = ui;
        var camera = uiCam.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = Screen.height / 2f;
        uiCam.AddComponent<UIController>();
        uiCam.AddComponent<UICamera>();

        var atlas = Make("Atlas", uiCam.transform, Vector3.zero).AddComponent<UIAtlas>();
        foreach (string label in new[] { "fly", "orbit", "walk" })
            foreach (string state in new[] { "_on", "_off", "_hover", "_pressed" })
                atlas.spriteList.Add(new UISpriteData { name = label + state, width = 32, height = 32 });

        var factory = Make("UI Factory", uiCam.transform, Vector3.zero).AddComponent<UIFactory>();
        factory.DefaultAtlas = atlas;
        factory.TwoStateButtonPrefab = Host.Prefab(() =>
        {
            var b = new GameObject("Camera Button") { layer = ui };
            var twoState = b.AddComponent<UITwoStateButton>();
            twoState.target = b.AddComponent<UISprite>();
            b.AddComponent<BoxCollider>().size = new Vector3(32, 32, 1);
            return b;
        });

        // The camera selector sits at the bottom of the screen. SetUpButtonsAfterDelay destroys the
        // group's children 3 to 5, so six plain children come before the camera buttons.
        var selector = Make("Camera Selector", uiCam.transform, new Vector3(-40, -300, 10)).AddComponent<UIGroupCamera>();
        var group = Make("Buttons", selector.transform, Vector3.zero).AddComponent<UIRadioButtonGroup>();
        group.AutoLayout = true;
        for (int i = 0; i < 6; i++) Make("Spacer " + i, group.transform, Vector3.zero);

        var debug = Make("Debug", null, Vector3.zero);
        debug.AddComponent<DebugWindow>().WindowPosition = new Rect(10, 10, 300, 0);
        debug.AddComponent<FpsScript>();
        Make("Logging", null, Vector3.zero).AddComponent<GALDERELLog4netLoggerRegistry>();
    }

    /// <summary>Sets what is held for one frame from one input line.</summary>
    public static void ApplyInput(string line)
    {
        Host.keys.Clear();
        Host.buttons.Clear();
        Host.mouseButtons.Clear();
        Host.axes.Clear();
        foreach (string item in line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string value = item.Contains('=') ? item.Substring(item.IndexOf('=') + 1).Replace('_', ' ') : null;
            if (item.StartsWith("click=")) Host.Click(value);
            else if (value != null) Host.axes[item.Substring(0, item.IndexOf('=')).Replace('_', ' ')] = float.Parse(value, CultureInfo.InvariantCulture);
            else if (item.StartsWith("+")) Host.buttons.Add(item.Substring(1));
            else if (item.StartsWith("@"))
            {
                float[] xy = item.Substring(1).Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                Host.mousePosition = new Vector3(xy[0], xy[1], 0);
            }
            else if (item.Length == 2 && item[0] == 'M' && char.IsDigit(item[1])) Host.mouseButtons.Add(item[1] - '0');
            else Host.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), item, true));
        }
    }

    /// <summary>Registers the level and loads it, as Unity loads the first scene.</summary>
    public static void Load()
    {
        Host.Reset();
        Host.RegisterLevel("Viewer", Build);
        Application.LoadLevelAdditive("Viewer");
    }

    public static void Main()
    {
        Load();
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            ApplyInput(line);
            Host.Frame();
        }
        CameraScript cam = CameraController.Instance.GetCurrentCam();
        Console.WriteLine("Active camera: " + cam.Label);
        Console.WriteLine("Position: " + cam.transform.position);
        Console.WriteLine("Direction: " + cam.transform.forward);
        Console.WriteLine("GUI:");
        foreach (Host.GuiControl control in Host.gui) Console.WriteLine("  " + control);
    }
}
