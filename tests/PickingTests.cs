/*
 * Tests mouse picking, hover highlighting and the panel menu against a simulated host. The helpers
 * build a camera at the origin looking along z with the mouse at pixel (512, 384), trigger boxes
 * placed on that ray at chosen depths, UI widgets under a separate orthographic camera, and a menu
 * of four scale-tweened panels. Each test drives frames and mouse buttons through Host. It then
 * checks which meshes Host records as drawn, which buttons reach a listener, which object is
 * hovered or selected, and which panels end up open. All state is shared through Host and the
 * lazily built ui camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Xunit;

public class PickingTests : SceneTest
{
    /// <summary>
    /// Pixel that Cam puts the mouse on; Widget also measures its offsets from this point, so a
    /// widget at (512, 384) sits under the scene ray.
    /// </summary>
    static readonly Vector3 Centre = new Vector3(512, 384, 0);
    /// <summary>
    /// Set by the first Widget call of a test and reused by later ones, so all widgets of one test
    /// hang under one UI camera.
    /// </summary>
    Transform ui;

    /// <summary>
    /// Records every button number it is handed, in arrival order, so a test can compare the whole
    /// click history at once.
    /// </summary>
    class Rec : MouseClickListener
    {
        public readonly List<int> got = new List<int>();
        public override void OnMouseClicked(int button) => got.Add(button);
    }

    /// <summary>
    /// Unity returns -1 for a layer name that is not defined.
    /// </summary>
    static int L(string layer) => LayerMask.NameToLayer(layer);

    // At the origin looking along z; the mouse at the screen's centre.
    static T Cam<T>() where T : Component
    {
        GameObject go = Make("Main");
        go.tag = "MainCamera";
        go.AddComponent<Camera>();
        // Every camera built resets the mouse to the centre, undoing earlier moves in the same
        // test.
        Host.mousePosition = Centre;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The highlighter gets its material before any frame runs, because the drawn-mesh asserts read
    /// what it renders.
    /// </summary>
    static void Clicker() => Cam<HighlightingCamera>().highlightMaterial = new Material();

    static HighlightObject Highlighter()
    {
        HighlightObject h = Cam<HighlightObject>();
        h.HightLightMat = new Material();
        return h;
    }

    /// <summary>
    /// Mesh without collider: it can be drawn as part of a highlighted object but is never hit by a
    /// ray on its own.
    /// </summary>
    static GameObject Part(string name, int layer, Transform parent)
    {
        GameObject go = Make(name, parent);
        go.layer = layer;
        go.AddComponent<MeshFilter>().mesh = new Mesh();
        return go;
    }

    /// <summary>
    /// The tests expect the pickers' rays to hit these trigger colliders; z sets the distance from
    /// the camera.
    /// </summary>
    static GameObject Box(string name, float z, int layer = 0, Transform parent = null)
    {
        GameObject go = Part(name, layer, parent);
        go.transform.position = new Vector3(0, 0, z);
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static Mesh M(GameObject go) => go.GetComponent<MeshFilter>().mesh;
    /// <summary>
    /// Meshes in the order Host recorded them, so asserts also check draw order.
    /// </summary>
    static IEnumerable<Mesh> Drawn => Host.drawnMeshes.Select(p => p.Key);

    /// <summary>
    /// One frame per state change, so a press and its release always fall in separate frames.
    /// </summary>
    static void Press(int button, bool down)
    {
        if (down) Host.mouseButtons.Add(button); else Host.mouseButtons.Remove(button);
        Host.Frame();
    }

    static void Click(int button) { Press(button, true); Press(button, false); }

    // A UI collider under pixel (x, y).
    GameObject Widget(float x, float y)
    {
        // The UI camera sits at y -1000, far from the scene ray, so scene boxes never block its
        // widgets.
        if (ui == null)
        {
            GameObject u = Make("UI Camera");
            u.transform.position = new Vector3(0, -1000, 0);
            u.layer = L("UserInterface");
            Camera c = u.AddComponent<Camera>();
            c.orthographic = true;
            c.orthographicSize = 384;
            u.AddComponent<UICamera>();
            ui = u.transform;
        }
        GameObject w = Make("Widget", ui);
        w.layer = ui.gameObject.layer;
        // Pixel to camera-local: for example (100, 700) becomes (-412, 316, 10), 10 units in front
        // of the UI camera.
        w.transform.localPosition = new Vector3(x - 512, y - 384, 10);
        // 32 by 32 box: the mouse must be within 16 pixels of the given point on each axis to hit
        // it.
        w.AddComponent<BoxCollider>().size = new Vector3(32, 32, 1);
        return w;
    }

    // Buttons at (100|200|300, 700), four closed panels.
    OffGameObject Menu()
    {
        OffGameObject m = null;
        Scene(() =>
        {
            m = Make("Menu").AddComponent<OffGameObject>();
            m.gameObject.AddComponent<UIToggle>();
            m.VersionButton = Widget(100, 700);
            m.CameraButton = Widget(200, 700);
            m.OptionButton = Widget(300, 700);
            // Panel order is version, camera, option, colour picker; Open reports its digits in
            // this order.
            m.VerPanel = Panel(); m.CamPanel = Panel(); m.OptPanel = Panel(); m.ColorpickerPanel = Panel();
        });
        return m;
    }

    static GameObject Panel()
    {
        TweenScale t = Make("Panel").AddComponent<TweenScale>();
        // Scale and tween start both at zero, so a panel starts closed, and a reverse tween also
        // ends closed.
        t.from = t.transform.localScale = Vector3.zero;
        t.duration = 0.05f;
        t.direction = Direction.Reverse;
        // Disabled so nothing plays until the menu code starts a tween.
        t.enabled = false;
        return t.gameObject;
    }

    static TweenScale[] Panels(OffGameObject m) =>
        new[] { m.VerPanel, m.CamPanel, m.OptPanel, m.ColorpickerPanel }.Select(p => p.GetComponent<TweenScale>()).ToArray();

    // "1000": only the version panel is open once the tweens have run.
    static string Open(OffGameObject m)
    {
        // Four frames are taken as long enough for the 0.05 s tweens to finish before scales are
        // read.
        Host.Frames(4);
        // An x scale above 0.5 counts as open; for example "0011" means the option and colour
        // picker panels are open.
        return string.Concat(Panels(m).Select(p => p.transform.localScale.x > 0.5f ? 1 : 0));
    }

    [Fact]
    public void HoveredInteractObjectIsDrawnAndSameButtonClickReachesItsListeners()
    {
        Clicker();
        // Door is on Interact; Frame keeps layer 0 and Glass is on NoHighlight, so only the glass
        // is expected to be left out of the drawn set.
        GameObject door = Box("Door", 10, L("Interact"));
        GameObject frame = Part("Frame", 0, door.transform);
        Part("Glass", L("NoHighlight"), door.transform);
        var rec = door.AddComponent<Rec>();
        Frames(1);
        Assert.Equal(new[] { M(door), M(frame) }, Drawn);
        Click(1);
        Click(0);
        Assert.Equal(new[] { 1, 0 }, rec.got);
        // A press on the door whose release happens off it must not click, and moving away must
        // end the highlight.
        Press(0, true);
        Host.mousePosition = Vector3.zero;
        Press(0, false);
        Assert.Empty(Drawn);
        Assert.Equal(2, rec.got.Count);
    }

    [Fact]
    public void OnlyInteractObjectsWithin100UnitsAreHoveredAndAReleaseClicksOnlyWhatItsPressHit()
    {
        Clicker();
        Box("Wall", 5);
        GameObject a = Box("A", 10, L("Interact"));
        Rec ra = a.AddComponent<Rec>(), rb = Box("B", 20, L("Interact")).AddComponent<Rec>();
        // A disabled between press and release, then a press off the box and a release on it:
        // neither sequence may count as a click.
        Press(0, true);
        a.SetActive(false);
        Press(0, false);
        Host.mousePosition = Vector3.zero;
        Press(0, true);
        Host.mousePosition = Centre;
        a.SetActive(true);
        Press(0, false);
        Assert.Empty(ra.got.Concat(rb.got));
        // At z 101 A is past the 100-unit reach, and B is disabled, so nothing is left to hover.
        a.transform.position = new Vector3(0, 0, 101);
        rb.gameObject.SetActive(false);
        Frames(1);
        Assert.Empty(Drawn);
    }

    [Fact]
    public void ExampleListenerLogsTheClickedObjectsName()
    {
        Clicker();
        Box("Lamp", 10, L("Interact")).AddComponent<ExampleMouseClickListener>();
        Click(0);
        Assert.Contains("Mouse Clicked on object Lamp", Log);
    }

    // No RotationTarget; "Door Hinge" starts at yaw 10.
    static Transform Door<T>() where T : Component
    {
        Transform hinge = null;
        Scene(() =>
        {
            GameObject door = Box("Door", 10, L("Interact"));
            OpenDoor open = door.AddComponent<OpenDoor>();
            // A 90 degree yaw over 0.2 s; the hinge starts at 10, so open is 100.
            open.RotateBy = new Vector3(0, 90, 0);
            open.RotationTime = 0.2f;
            hinge = Make("Door Hinge", door.transform).transform;
            hinge.eulerAngles = new Vector3(0, 10, 0);
            door.AddComponent<T>();
        });
        return hinge;
    }

    static void Yaw(Transform hinge, float yaw) => Assert.Equal(yaw, hinge.localEulerAngles.y, 1);

    [Fact]
    public void RightClickSwingsTheHingeOpenOverRotationTimeAndBackLeftClickDoesNothing()
    {
        Clicker();
        var hinge = Door<OpenDoorOnClickListener>();
        Click(1);
        Frames(4);
        // After the click and four more frames the swing is expected to be part way, strictly
        // between closed and open.
        Assert.InRange(hinge.localEulerAngles.y, 11f, 99f);
        Frames(7);
        Yaw(hinge, 100);
        // A left click must leave the open door alone.
        Click(0);
        Frames(10);
        Yaw(hinge, 100);
        // Each right click toggles: i 0 closes to 10, i 1 opens again to 100.
        for (int i = 0; i < 2; i++)
        {
            Click(1);
            Frames(11);
            Yaw(hinge, 10 + 90 * i);
        }
    }

    [Fact]
    public void ColliderEnteringTheTriggerOpensAndLeavingClosesTheDoor()
    {
        var hinge = Door<OpenDoorOnColliderListener>();
        var walker = Make("Walker").transform;
        walker.gameObject.AddComponent<CharacterController>();
        // At x 5 the walker is outside the default unit box around the door; moving it to x 0
        // enters the trigger.
        walker.position = new Vector3(5, 0, 10);
        Frames(1);
        walker.position = new Vector3(0, 0, 10);
        Frames(12);
        Yaw(hinge, 100);
        walker.position = new Vector3(5, 0, 10);
        Frames(12);
        Yaw(hinge, 10);
    }

    [Fact]
    public void HoveringATunnelSetsHitObjectInBothModesButNotOverTheUI()
    {
        var h = Highlighter();
        GameObject tunnel = Box("A_Tunnel", 10, L("Highlight"));
        Frames(1);
        Assert.Equal(tunnel, h.hitObject);
        h.SelectiveHightlight = true;
        h.hitObject = null;
        Frames(1);
        Assert.Equal(tunnel, h.hitObject);
        // A widget under the centre pixel puts UI over the tunnel, which is expected to clear the
        // hover.
        Widget(512, 384);
        Frames(2);
        Assert.Null(h.hitObject);
    }

    [Fact]
    public void SelectiveModeSeesOnlyTheHighlightLayerAndKeepsItsHoverOverOtherPartsFloorPartsAreNotDrawn()
    {
        var h = Highlighter();
        GameObject t = Box("A_Tunnel", 20, L("Highlight"));
        // Floor-layer children are expected to be left out when the tunnel is drawn.
        Part("Base", L("Floor"), t.transform);
        Frames(1);
        Assert.Equal(new[] { M(t) }, Drawn);
        h.SelectiveHightlight = true;
        // In selective mode neither the Highlight-layer Wall nor the nearer layer-0 B_Tunnel may
        // take the hover from the first tunnel.
        Box("Wall", 10, L("Highlight"));
        GameObject b = Box("B_Tunnel", 5);
        Frames(1);
        Assert.Equal(t, h.hitObject);
        h.SelectiveHightlight = false;
        // With selective mode off and B gone, the first box on the ray is Wall, and hitObject is
        // expected to be null.
        b.SetActive(false);
        Frames(1);
        Assert.Null(h.hitObject);
    }

    [Fact]
    public void LeftClickSelectsAndOpensTheColourPanelClickOnNothingClosesItBothAreDrawn()
    {
        var menu = Menu();
        var h = Highlighter();
        // A at 10 is in front of B at 30, so the click lands on A.
        GameObject a = Box("A_Tunnel", 10), b = Box("B_Tunnel", 30);
        Click(0);
        Assert.Equal(a, h.SelectedHighlight);
        Assert.Equal("0011", Open(menu));
        Assert.True(menu.GetComponent<UIToggle>().value);
        // Moving A behind the camera makes B the hovered box; the selected A must still be drawn,
        // after B.
        a.transform.position = new Vector3(0, 0, -10);
        Frames(1);
        Assert.Equal(new[] { M(b), M(a) }, Drawn);
        // A press over empty space must clear the selection and close the panels it opened.
        Host.mousePosition = Vector3.zero;
        Press(0, true);
        Assert.Null(h.SelectedHighlight);
        Assert.Equal("0000", Open(menu));
        Assert.False(menu.GetComponent<UIToggle>().value);
    }

    [Fact]
    public void PickedTunnelGetsThePickersColourInTheSlotItsParentsTag()
    {
        // Two cameras, each with a picker raycaster, both expected to find the colour picker on
        // their own.
        var rays = new[] { Cam<CamFly>(), Cam<CamFly>() }.Select(c => c.gameObject.AddComponent<RaycastForColorPicker>()).ToArray();
        var picker = Make("Picker").AddComponent<UIColorPicker>();
        picker.onChange = picker.gameObject.AddComponent<AttachtoCameras>().OnVal;
        Assert.All(rays, r => Assert.Equal(picker.gameObject, r.colorpick));
        GameObject part = Box("Part_Tunnel", 10, 0, Make("Section").transform);
        var mr = part.AddComponent<MeshRenderer>();
        mr.sharedMaterials = Enumerable.Range(0, 4).Select(i => new Material()).ToArray();
        // Sets a fresh colour and returns the index of the material slot that took it, or -1 when
        // no slot did; every call uses a different red, so an older paint can't match.
        Func<float, int> paint = r =>
        {
            Color c = new Color(r, 0, 0);
            picker.value = c;
            return Array.FindIndex(mr.sharedMaterials, m => m.color == c);
        };
        Frames(1);
        Assert.Equal(-1, paint(0.1f));
        Press(0, true);
        string[] tags = { "V7", "V9", "V10", "Untagged" };
        // The parent's tag picks the slot: V7 gives 1, V9 and V10 give 3, and Untagged gives 0.
        Assert.Equal(new[] { 1, 3, 3, 0 }, tags.Select((t, i) => { part.transform.parent.tag = t; return paint(0.2f + 0.1f * i); }));
        // With every raycaster inactive the pick must no longer reach the part.
        Array.ForEach(rays, r => r.gameObject.SetActive(false));
        Assert.Equal(-1, paint(0.7f));
        rays[1].gameObject.SetActive(true);
        // With one raycaster back, a part on the Floor layer is still not painted.
        part.layer = L("Floor");
        Assert.Equal(-1, paint(0.8f));
    }

    void Tap(float x)
    {
        // y 700 is the row of the menu buttons built by Menu.
        Host.mousePosition = new Vector3(x, 700, 0);
        Click(0);
    }

    [Fact]
    public void EachMenuButtonTogglesItsPanelClosesTheOthersAndClearsTheToggle()
    {
        var m = Menu();
        var toggle = m.GetComponent<UIToggle>();
        // The toggle on and the colour picker panel opening first check that the version button
        // clears both.
        toggle.value = true;
        m.ColorpickerPanel.GetComponent<TweenScale>().PlayForward();
        Tap(100);
        Assert.Equal("1000", Open(m));
        Assert.False(toggle.value);
        Tap(200);
        Assert.Equal("0100", Open(m));
        Tap(300);
        Assert.Equal("0010", Open(m));
        // A second tap on the same button closes its panel again.
        Tap(300);
        Assert.Equal("0000", Open(m));
    }

    [Fact]
    public void ColourPanelOpensTwoPanelsOffCloseAllFourOffObjDeactivates()
    {
        var m = Menu();
        var toggle = m.GetComponent<UIToggle>();
        // Plays all four panels open and waits for them, so each close call starts from "1111".
        Action openAll = () => { Array.ForEach(Panels(m), p => p.PlayForward()); Open(m); };
        m.OnColorPanel();
        Assert.Equal("0011", Open(m));
        Assert.True(toggle.value);
        openAll();
        m.OffColorPanel();
        Assert.Equal("0000", Open(m));
        Assert.False(toggle.value);
        openAll();
        m.OnColorPanel();
        Assert.Equal("0011", Open(m));
        m.SetToggleFalse();
        Assert.False(toggle.value);
        m.OffObj();
        Assert.False(m.gameObject.activeSelf);
    }
}
