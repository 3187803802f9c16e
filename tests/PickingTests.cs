using System;
using System.Collections.Generic;
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Xunit;

public abstract class PickingTest : SceneTest
{
    protected static readonly Vector3 Centre = new Vector3(512, 384, 0);
    Transform ui;

    protected static int L(string layer) { return LayerMask.NameToLayer(layer); }

    protected static T Cam<T>() where T : Component
    {
        GameObject go = Make("Main");
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        return go.AddComponent<T>();
    }

    protected static GameObject Part(string name, int layer, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.layer = layer;
        go.AddComponent<MeshFilter>().mesh = new Mesh();
        return go;
    }

    protected static GameObject Box(string name, float z, int layer = 0, Transform parent = null)
    {
        GameObject go = Part(name, layer, parent);
        go.transform.position = new Vector3(0, 0, z);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    protected static Mesh M(GameObject go) { return go.GetComponent<MeshFilter>().mesh; }
    protected static IEnumerable<Mesh> Drawn { get { return Host.drawnMeshes.Select(p => p.Key); } }

    protected static void Press(int button, bool down)
    {
        if (down) Host.mouseButtons.Add(button); else Host.mouseButtons.Remove(button);
        Host.Frame();
    }

    protected static void Click(int button) { Press(button, true); Press(button, false); }

    /// <summary>A UI collider under pixel (x, y) of an orthographic UI camera with UICamera.</summary>
    protected GameObject Widget(float x, float y)
    {
        if (ui == null)
        {
            GameObject cam = Make("UI Camera");
            cam.transform.position = new Vector3(0, -1000, 0);
            cam.layer = L("UserInterface");
            Camera c = cam.AddComponent<Camera>();
            c.orthographic = true;
            c.orthographicSize = 384;
            cam.AddComponent<UICamera>();
            ui = cam.transform;
        }
        GameObject w = Make("Widget", ui);
        w.layer = ui.gameObject.layer;
        w.transform.localPosition = new Vector3(x - 512, y - 384, 10);
        w.AddComponent<BoxCollider>().size = new Vector3(32, 32, 1);
        return w;
    }

    /// <summary>The panel menu: buttons at (100|200|300, 700), four closed panels, a toggle.</summary>
    protected OffGameObject Menu()
    {
        OffGameObject m = null;
        Scene(() =>
        {
            m = Make("Menu").AddComponent<OffGameObject>();
            m.gameObject.AddComponent<UIToggle>();
            m.VersionButton = Widget(100, 700);
            m.CameraButton = Widget(200, 700);
            m.OptionButton = Widget(300, 700);
            m.VerPanel = Panel(); m.CamPanel = Panel(); m.OptPanel = Panel(); m.ColorpickerPanel = Panel();
        });
        return m;
    }

    static GameObject Panel()
    {
        TweenScale t = Make("Panel").AddComponent<TweenScale>();
        t.from = t.transform.localScale = Vector3.zero;
        t.duration = 0.05f;
        t.direction = Direction.Reverse;
        t.enabled = false;
        return t.gameObject;
    }

    protected static TweenScale[] Panels(OffGameObject m)
    {
        return new[] { m.VerPanel, m.CamPanel, m.OptPanel, m.ColorpickerPanel }.Select(p => p.GetComponent<TweenScale>()).ToArray();
    }

    /// <summary>Which panels are open once the tweens have run: "1000" is the version panel.</summary>
    protected static string Open(OffGameObject m)
    {
        Host.Frames(4);
        return string.Concat(Panels(m).Select(p => p.transform.localScale.x > 0.5f ? 1 : 0));
    }
}

public class PickingClickTests : PickingTest
{
    class Rec : MouseClickListener
    {
        public readonly List<int> got = new List<int>();
        public override void OnMouseClicked(int button) { got.Add(button); }
    }

    static void Highlighter()
    {
        Cam<HighlightingCamera>().highlightMaterial = new Material();
        Host.mousePosition = Centre;
    }

    [Fact]
    public void HoveredInteractObjectIsDrawnAndSameButtonClickReachesItsListeners()
    {
        Highlighter();
        GameObject door = Box("Door", 10, L("Interact"));
        GameObject frame = Part("Frame", 0, door.transform);
        Part("Glass", L("NoHighlight"), door.transform);
        Rec rec = door.AddComponent<Rec>();
        Frames(1);
        Assert.Equal(new[] { M(door), M(frame) }, Drawn);
        Click(1);
        Click(0);
        Assert.Equal(new[] { 1, 0 }, rec.got);
        Press(0, true);
        Host.mousePosition = Vector3.zero;
        Press(0, false);
        Assert.Empty(Drawn);
        Assert.Equal(2, rec.got.Count);
    }

    [Fact]
    public void OnlyInteractObjectsWithin100UnitsAreHoveredAndAReleaseOnAnotherDoesNotClick()
    {
        Highlighter();
        Box("Wall", 5);
        GameObject a = Box("A", 10, L("Interact"));
        Rec ra = a.AddComponent<Rec>(), rb = Box("B", 20, L("Interact")).AddComponent<Rec>();
        Press(0, true);
        a.SetActive(false);
        Press(0, false);
        Assert.Empty(ra.got.Concat(rb.got));
        a.transform.position = new Vector3(0, 0, 101);
        a.SetActive(true);
        rb.gameObject.SetActive(false);
        Frames(1);
        Assert.Empty(Drawn);
    }

    [Fact]
    public void ExampleListenerLogsTheClickedObjectsName()
    {
        Highlighter();
        Box("Lamp", 10, L("Interact")).AddComponent<ExampleMouseClickListener>();
        Click(0);
        Assert.Contains("Mouse Clicked on object Lamp", Log);
    }
}

public class PickingDoorTests : PickingTest
{
    /// <summary>A door at z 10 without RotationTarget; its "Door Hinge" starts at yaw 10.</summary>
    static Transform Door<T>() where T : Component
    {
        Transform hinge = null;
        Scene(() =>
        {
            GameObject door = Box("Door", 10, L("Interact"));
            OpenDoor open = door.AddComponent<OpenDoor>();
            open.RotateBy = new Vector3(0, 90, 0);
            open.RotationTime = 0.2f;
            hinge = Make("Door Hinge", door.transform).transform;
            hinge.eulerAngles = new Vector3(0, 10, 0);
            door.AddComponent<T>();
        });
        return hinge;
    }

    static void Yaw(Transform hinge, float yaw) { Assert.Equal(yaw, hinge.eulerAngles.y, 1); }

    [Fact]
    public void RightClickSwingsTheHingeOpenOverRotationTimeAndBackLeftClickDoesNothing()
    {
        Cam<HighlightingCamera>().highlightMaterial = new Material();
        Host.mousePosition = Centre;
        Transform hinge = Door<OpenDoorOnClickListener>();
        Click(1);
        Frames(4);
        Assert.InRange(hinge.eulerAngles.y, 11f, 99f);
        Frames(7);
        Yaw(hinge, 100);
        Click(0);
        Frames(10);
        Yaw(hinge, 100);
        Click(1);
        Frames(11);
        Yaw(hinge, 10);
    }

    [Fact]
    public void ColliderEnteringTheTriggerOpensAndLeavingClosesTheDoor()
    {
        Transform hinge = Door<OpenDoorOnColliderListener>();
        Transform walker = Make("Walker").transform;
        walker.gameObject.AddComponent<CharacterController>();
        walker.position = new Vector3(5, 0, 10);
        Frames(1);
        walker.position = new Vector3(0, 0, 10);
        Frames(12);
        Yaw(hinge, 100);
        walker.position = new Vector3(5, 0, 10);
        Frames(12);
        Yaw(hinge, 10);
    }
}

public class PickingHighlightObjectTests : PickingTest
{
    HighlightObject Highlighter()
    {
        HighlightObject h = Cam<HighlightObject>();
        h.HightLightMat = new Material();
        Host.mousePosition = Centre;
        return h;
    }

    [Fact]
    public void HoveringATunnelSetsHitObjectInBothModesButNotOverTheUI()
    {
        HighlightObject h = Highlighter();
        GameObject tunnel = Box("A_Tunnel", 10, L("Highlight"));
        Frames(1);
        Assert.Equal(tunnel, h.hitObject);
        h.SelectiveHightlight = true;
        h.hitObject = null;
        Frames(1);
        Assert.Equal(tunnel, h.hitObject);
        Widget(512, 384);
        Frames(2);
        Assert.Null(h.hitObject);
    }

    [Fact]
    public void LeftClickSelectsAndOpensTheColourPanelClickOnNothingClosesItBothAreDrawn()
    {
        OffGameObject menu = Menu();
        HighlightObject h = Highlighter();
        GameObject a = Box("A_Tunnel", 10), b = Box("B_Tunnel", 30);
        Press(0, true);
        Press(0, false);
        Assert.Equal(a, h.SelectedHighlight);
        Assert.Equal("0011", Open(menu));
        Assert.True(menu.GetComponent<UIToggle>().value);
        a.transform.position = new Vector3(0, 0, -10);
        Frames(1);
        Assert.Equal(new[] { M(b), M(a) }, Drawn);
        Host.mousePosition = Vector3.zero;
        Press(0, true);
        Assert.Null(h.SelectedHighlight);
        Assert.Equal("0000", Open(menu));
        Assert.False(menu.GetComponent<UIToggle>().value);
    }
}

public class PickingColourTests : PickingTest
{
    [Fact]
    public void PickedTunnelGetsThePickersColourInTheSlotItsParentsTagChooses()
    {
        RaycastForColorPicker[] rays = { Cam<CamFly>().gameObject.AddComponent<RaycastForColorPicker>(), Cam<CamFly>().gameObject.AddComponent<RaycastForColorPicker>() };
        UIColorPicker picker = Make("Picker").AddComponent<UIColorPicker>();
        picker.onChange = picker.gameObject.AddComponent<AttachtoCameras>().OnVal;
        Assert.All(rays, r => Assert.Equal(picker.gameObject, r.colorpick));
        GameObject part = Box("Part_Tunnel", 10, 0, Make("Section").transform);
        MeshRenderer mr = part.AddComponent<MeshRenderer>();
        mr.sharedMaterials = Enumerable.Range(0, 4).Select(i => new Material()).ToArray();
        Func<Color, int> slot = c => Array.FindIndex(mr.sharedMaterials, m => m.color == c);
        Func<float, int> paint = r => { Color c = new Color(r, 0, 0); picker.value = c; return slot(c); };

        Assert.Equal(-1, paint(0.1f));
        Host.mousePosition = Centre;
        Press(0, true);
        string[] tags = { "V7", "V9", "V10", "Untagged" };
        Assert.Equal(new[] { 1, 3, 3, 0 }, tags.Select((t, i) => { part.transform.parent.tag = t; return paint(0.2f + 0.1f * i); }));
        Array.ForEach(rays, r => r.gameObject.SetActive(false));
        Assert.Equal(-1, paint(0.7f));
        rays[1].gameObject.SetActive(true);
        part.layer = L("Floor");
        Assert.Equal(-1, paint(0.8f));
    }
}

public class PickingMenuTests : PickingTest
{
    void Tap(float x)
    {
        Host.mousePosition = new Vector3(x, 700, 0);
        Click(0);
    }

    [Fact]
    public void EachButtonTogglesItsPanelClosesTheOthersAndClearsTheToggle()
    {
        OffGameObject m = Menu();
        UIToggle toggle = m.GetComponent<UIToggle>();
        toggle.value = true;
        m.ColorpickerPanel.GetComponent<TweenScale>().PlayForward();
        Tap(100);
        Assert.Equal("1000", Open(m));
        Assert.False(toggle.value);
        Tap(200);
        Assert.Equal("0100", Open(m));
        Tap(300);
        Assert.Equal("0010", Open(m));
        Tap(300);
        Assert.Equal("0000", Open(m));
    }

    static void OpenAll(OffGameObject m)
    {
        Array.ForEach(Panels(m), p => p.PlayForward());
        Open(m);
    }

    [Fact]
    public void ColourPanelOpensTwoPanelsCloseAllFourAndOffObjDeactivates()
    {
        OffGameObject m = Menu();
        UIToggle toggle = m.GetComponent<UIToggle>();
        OpenAll(m);
        m.OnColorPanel();
        Assert.Equal("0011", Open(m));
        Assert.True(toggle.value);
        OpenAll(m);
        m.OffColorPanel();
        Assert.Equal("0000", Open(m));
        Assert.False(toggle.value);
        toggle.value = true;
        m.SetToggleFalse();
        Assert.False(toggle.value);
        m.OffObj();
        Assert.False(m.gameObject.activeSelf);
    }
}
