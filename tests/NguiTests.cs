/*
 * Drives the NGUI widgets through mouse and keyboard frames and asserts the results. It covers the
 * camera selector built from the example scene, radio button groups, two-state buttons, and
 * smaller widgets: header bar, info window, toggle, tooltip, range slider, handle handler and
 * Playstop. NguiTest places a UI camera and 32-unit widget colliders on the UserInterface layer.
 * Point moves the pointer and runs a frame, Press holds or releases the left button and runs a
 * frame, and Click does both in turn. Buttons get four sprites of distinct widths, so each
 * assertion can tell from sprite name and width which state is shown.
 */
using System.Collections.Generic;
using System.Linq;
using AnimationOrTween;
using UnityEngine;
using Xunit;

/// <summary>A UI camera at the origin whose widgets at (x, y) sit under the mouse at (512 + x, 384 + y).</summary>
public abstract class NguiTest : SceneTest
{
    static readonly int UI = LayerMask.NameToLayer("UserInterface");

    protected static void UiCamera()
    {
        GameObject go = Widget("UI Camera", 0, 0);
        // Pulled back 100 units so that widgets at z 0 lie in front of it.
        go.transform.position = new Vector3(0, 0, -100);
        var cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 384;
        go.AddComponent<UICamera>();
    }

    protected static GameObject Widget(string name, float x, float y, Transform parent = null)
    {
        GameObject go = Make(name, parent);
        go.layer = UI;
        go.transform.position = new Vector3(x, y, 0);
        // A 32 by 32 collider, so the pointer hits the widget within 16 units of (x, y).
        go.AddComponent<BoxCollider>().size = new Vector3(32, 32, 1);
        return go;
    }

    /// <summary>Sprites "on", "hover", "pressed" and "off" are 10, 20, 30 and 40 pixels wide.</summary>
    protected static UITwoStateButton Button(GameObject go)
    {
        var atlas = go.AddComponent<UIAtlas>();
        string[] names = { "on", "hover", "pressed", "off" };
        for (int i = 0; i < 4; i++) atlas.spriteList.Add(new UISpriteData { name = names[i], width = 10 * i + 10, height = 8 });
        go.AddComponent<UISprite>().atlas = atlas;
        var b = go.AddComponent<UITwoStateButton>();
        b.activeSprite = "on"; b.hoverSprite = "hover"; b.pressedSprite = "pressed"; b.inactiveSprite = "off";
        return b;
    }

    protected static void Point(float x, float y)
    {
        Host.mousePosition = new Vector3(512 + x, 384 + y, 0);
        Host.Frame();
    }

    protected static void Press(bool down)
    {
        // Down adds button 0, and up clears every held button.
        if (down) Host.mouseButtons.Add(0); else Host.mouseButtons.Clear();
        Host.Frame();
    }

    protected static void Click(float x, float y) { Point(x, y); Press(true); Press(false); }
}

public class NguiCameraSelectorTests : NguiTest
{
    /// <summary>
    /// The buttons in the order the Buttons object's radio group lists them, one per camera.
    /// </summary>
    static List<UITwoStateButton> Buttons { get { return GameObject.Find("Buttons").GetComponent<UIRadioButtonGroup>().buttons; } }
    static IEnumerable<string> Shown { get { return Buttons.Select(b => b.target.spriteName); } }

    [Fact]
    public void StartMakesOneButtonPerCameraFromItsTemplateAndActivatesTheCurrent()
    {
        ExampleScene.Load();
        var own = Make("Own Atlas").AddComponent<UIAtlas>();
        // Orbit's UICameraButton gets its own atlas before the first frame, and the other buttons
        // fall back to UIFactory's default.
        GameObject.Find("Orbit").GetComponent<UICameraButton>().Atlas = own;
        Host.Frame();
        UIAtlas fallback = UIFactory.Instance.DefaultAtlas;
        Assert.Equal(new[] { fallback, own, fallback }, Buttons.Select(b => b.target.atlas));
        UITwoStateButton walk = Buttons[2];
        // The Walk button's sprites carry the walk_ prefix with _on, _hover, _pressed and _off.
        Assert.Equal(new[] { "walk_on", "walk_hover", "walk_pressed", "walk_off" }, new[] { walk.activeSprite, walk.hoverSprite, walk.pressedSprite, walk.inactiveSprite });
        // Only the current camera's button, Fly, shows its on sprite.
        Assert.Equal(new[] { "fly_on", "orbit_off", "walk_off" }, Shown);
    }

    [Fact]
    public void ClickSwitchesTheCameraAndAHotkeyMovesTheSelection()
    {
        ExampleScene.Load();
        // Alpha3 is held only for the first frame. After 30 frames Walk is current and its button
        // is selected.
        Host.keys.Add(KeyCode.Alpha3);
        Host.Frame();
        Host.keys.Clear();
        Frames(30);
        Assert.Equal(new[] { "fly_off", "orbit_off", "walk_on" }, Shown);
        // The Orbit button lies at widget (0,-300). The pointer still rests on it after the click,
        // so it shows hover rather than on.
        Click(0, -300);
        Assert.Equal("Orbit", CameraController.Instance.GetCurrentCam().Label);
        Assert.Equal(new[] { "fly_off", "orbit_hover", "walk_off" }, Shown);
        // The hotkey switches to Fly and moves the group's selection with it, with no click
        // needed.
        Host.keys.Add(KeyCode.Alpha1);
        Host.Frame();
        Assert.Equal("Fly", CameraController.Instance.GetCurrentCam().Label);
        Assert.Equal(new[] { "fly_on", "orbit_off", "walk_off" }, Shown);
    }
}

public class NguiRadioGroupTests : NguiTest
{
    readonly List<string> events = new List<string>();
    UIRadioButtonGroup left, right;

    UIRadioButtonGroup Group(string name, float y, bool pivotLeft, bool inactiveAllowed)
    {
        var g = Make(name).AddComponent<UIRadioButtonGroup>();
        g.PivotLeft = pivotLeft;
        g.inactiveAllowed = inactiveAllowed;
        for (int i = 0; i < 3; i++)
        {
            // When inactiveAllowed is set, buttons are created unparented and registered through
            // AddButton. Otherwise they are only parented to the group.
            UITwoStateButton b = Button(Widget(name + i, 0, y, inactiveAllowed ? null : g.transform));
            if (inactiveAllowed) g.AddButton(b);
        }
        g.AutoLayout = true;
        // SetUpButtonsAfterDelay drops children 3 to 5: L's are buttons that must not stay listed;
        // R has none.
        if (name == "L") for (int i = 0; i < 3; i++) Button(Make("Spacer", g.transform));
        // Events are logged as the group name, + or -, and the index, for example "L+2".
        g.OnButtonActivated += i => events.Add(name + "+" + i);
        g.OnButtonDeactivated += i => events.Add(name + "-" + i);
        return g;
    }

    /// <summary>Left lays out from 0 and, if asked, may be empty and gets its buttons through AddButton;
    /// right ends at 0, one row above, and has only its three buttons.</summary>
    void Build(bool leftInactiveAllowed)
    {
        Scene(() =>
        {
            UiCamera();
            left = Group("L", 0, true, leftInactiveAllowed);
            right = Group("R", 100, false, false);
        });
        Frames(30);
    }

    /// <summary>
    /// Each button's enabled state, in list order.
    /// </summary>
    static IEnumerable<bool> On(UIRadioButtonGroup g) { return g.buttons.Select(b => b.isEnabled()); }

    [Fact]
    public void SetUpLaysOutTheButtonsAndSilentlyActivatesTheFirst()
    {
        Build(false);
        // Left lays out from x 0 in steps of 40. Right ends at 0, so its three buttons start at
        // -120.
        Assert.Equal(new[] { 0f, 40f, 80f }, left.buttons.Select(b => b.transform.localPosition.x));
        Assert.Equal(new[] { -120f, -80f, -40f }, right.buttons.Select(b => b.transform.localPosition.x));
        // The first button is activated without firing OnButtonActivated, so events stays empty.
        Assert.Equal(new[] { true, false, false }, On(left));
        Assert.Equal(0, left.activeButtonIndex);
        Assert.Empty(events);
    }

    [Fact]
    public void ActivateButtonWithIndexMovesOrClearsAndFiresUnlessSilenced()
    {
        Build(false);
        // (2, true) fires L-0 and L+2, and (1, false) moves the selection silently. (-1, true)
        // then clears it with no event, and (0, true) fires only L+0 since nothing was active.
        left.ActivateButtonWithIndex(2, true);
        left.ActivateButtonWithIndex(1, false);
        Assert.Equal(new[] { false, true, false }, On(left));
        left.ActivateButtonWithIndex(-1, true);
        Assert.Equal(new[] { false, false, false }, On(left));
        Assert.Equal(-1, left.activeButtonIndex);
        left.ActivateButtonWithIndex(0, true);
        Assert.Equal(new[] { "L-0", "L+2", "L+0" }, events);
    }

    [Fact]
    public void ClickOnTheActiveButtonClearsTheGroupOnlyWhenInactiveAllowed()
    {
        // Left starts with no active button because an empty selection is allowed.
        Build(true);
        Assert.Equal(new[] { false, false, false }, On(left));
        Click(40, 0);
        Assert.Equal(new[] { false, true, false }, On(left));
        // A second click on the active left button clears it (L-1). Clicking right's active button
        // at (-120,100) leaves it on, because right doesn't allow an empty selection.
        Click(40, 0);
        Click(-120, 100);
        Assert.Equal(new[] { false, false, false }, On(left));
        Assert.Equal(-1, left.activeButtonIndex);
        Assert.Equal(new[] { true, false, false }, On(right));
        Assert.Equal(new[] { "L+1", "L-1" }, events);
    }
}

public class NguiTwoStateButtonTests : NguiTest
{
    [Fact]
    public void SpriteFollowsStateHoverAndPressAtItsPixelSize()
    {
        UITwoStateButton b = null;
        Scene(() => { UiCamera(); b = Button(Widget("B", 0, 0)); });
        // Compares sprite name joined with width, for example "off40".
        System.Action<string, int> shows = (s, w) => Assert.Equal(s + w, b.target.spriteName + b.target.width);
        shows("off", 40);
        // Enabled but not under the pointer shows on. Hover and press then switch sprites, and
        // releasing returns to hover.
        b.setEnabled(true);
        shows("on", 10);
        Point(0, 0);
        shows("hover", 20);
        Press(true);
        shows("pressed", 30);
        Press(false);
        shows("hover", 20);
        Point(100, 0);
        shows("on", 10);
        b.setEnabled(false);
        // Once disabled, hovering still shows off.
        Point(0, 0);
        shows("off", 40);
    }
}

public class NguiWidgetTests : NguiTest
{
    [Fact]
    public void HeaderBarHelpOpensTheHelpPdfAndExitQuits()
    {
        Scene(() =>
        {
            UiCamera();
            var bar = Make("Header").AddComponent<UIHeaderBar>();
            bar.helpButton = Widget("Help", 0, 0).AddComponent<UIImageButton>();
            bar.exitButton = Widget("Exit", 100, 0).AddComponent<UIImageButton>();
        });
        Click(0, 0);
        // Help opens the PDF under Application.dataPath's Resources folder without quitting; only
        // Exit requests the quit.
        Assert.Equal(new[] { Application.dataPath + "/Resources/HelpDocument.pdf" }, Host.openedUrls);
        Assert.False(Host.quitRequested);
        Click(100, 0);
        Assert.True(Host.quitRequested);
    }

    [Fact]
    public void InfoWindowShowsItsTextAndTheCloseButtonClosesIt()
    {
        UIInfoWindow w = null;
        Scene(() =>
        {
            UiCamera();
            w = Make("Info").AddComponent<UIInfoWindow>();
            w.closeButton = Widget("Close", 0, 0, w.transform).AddComponent<UIImageButton>();
            w.TitleTextLabel = Make("Title", w.transform).AddComponent<UILabel>();
            w.InfoTextLabel = Make("Text", w.transform).AddComponent<UILabel>();
        });
        w.SetText("Door", "Opens inwards");
        Assert.Equal(new[] { "Door", "Opens inwards" }, new[] { w.TitleTextLabel.text, w.InfoTextLabel.text });
        // The close button is a child of the window, and clicking it deactivates the window's own
        // object.
        Click(0, 0);
        Assert.False(w.gameObject.activeSelf);
    }

    [Fact]
    public void ToggleFlipsItsObjectAndOnlyEnabledTogglesAreListed()
    {
        UiCamera();
        GameObject button = Widget("Toggle", 0, 0);
        button.AddComponent<UIImageButton>();
        var toggle = button.AddComponent<UIToggleObject>();
        toggle.ToggledObject = Make("Panel");
        // Each click flips the panel's active state, starting from active.
        Click(0, 0);
        Assert.False(toggle.ToggledObject.activeSelf);
        Click(0, 0);
        Assert.True(toggle.ToggledObject.activeSelf);
        Assert.Equal(1, UIToggleObject.list.size);
        Assert.Same(toggle, UIToggleObject.list[0]);
        // list holds only enabled toggles, so disabling removes this one at once.
        toggle.enabled = false;
        Assert.Equal(0, UIToggleObject.list.size);
    }

    [Fact]
    public void TooltipShowsItsTextWhileHovered()
    {
        UiCamera();
        Widget("Tip", 0, 0).AddComponent<UIShowTooltip>().TooltipText = "Zoom";
        // Hovering shows the text, and moving away sets shownText back to null.
        Point(0, 0);
        Assert.Equal("Zoom", UITooltip.shownText);
        Point(100, 0);
        Assert.Null(UITooltip.shownText);
    }

    [Fact]
    public void SliderRangeMapsMinMaxToZeroOneBothWaysAndClamps()
    {
        var s = Make("Slider").AddComponent<UISliderRange>();
        s.min = 10;
        s.max = 20;
        s.valueRange = 12.5f;
        // value is (valueRange - min) / (max - min): 12.5 gives 0.25 and 0.5 gives back 15. 25
        // clamps to max 20, and 5 clamps to value 0.
        Assert.Equal(0.25f, s.value);
        s.value = 0.5f;
        Assert.Equal(15f, s.valueRange);
        s.valueRange = 25f;
        Assert.Equal(20f, s.valueRange);
        s.valueRange = 5f;
        Assert.Equal(0f, s.value);
    }

    [Fact]
    public void GetHandleInstantiatesThatPrefabUnderThePanelAtScaleOne()
    {
        var h = Make("Handles").AddComponent<UIVeryHandyHandleHandler>();
        h.HandlePanel = Make("Panel");
        h.HandlePanel.transform.localScale = Vector3.one * 2;
        foreach (string n in new[] { "Finish", "Upper", "Lower" }) h.HandlePrefabs.Add(Host.Prefab(() => new GameObject(n)));
        // UpperExtrusionHandle picks the second prefab, Upper. The clone is parented to
        // HandlePanel with local scale one even though the panel is scaled by 2.
        GameObject handle = UIVeryHandyHandleHandler.Instance.GetHandle(UIVeryHandyHandleHandler.HandleIndex.UpperExtrusionHandle);
        Assert.Equal("Upper(Clone)", handle.name);
        Assert.Same(h.HandlePanel.transform, handle.transform.parent);
        Assert.Equal(Vector3.one, handle.transform.localScale);
    }

    [Fact]
    public void PlaystopReversesEveryTweenerAndUnpauseReenablesThem()
    {
        GameObject panel = Make("Panel");
        var tweens = new[] { panel.AddComponent<TweenScale>(), panel.AddComponent<TweenScale>() };
        // Both tweens start at their end, with factor 1 and disabled.
        foreach (var t in tweens) { t.tweenFactor = 1; t.enabled = false; }
        var stop = panel.AddComponent<Playstop>();
        Frames(2);
        // Within two frames Playstop re-enables them playing in Reverse, away from 1.
        Assert.All(tweens, t => Assert.True(t.enabled && t.direction == Direction.Reverse && t.tweenFactor < 1));
        foreach (var t in tweens) t.enabled = false;
        // UnpauseAllTweens re-enables tweens that were disabled afterwards.
        stop.UnpauseAllTweens();
        Assert.All(tweens, t => Assert.True(t.enabled));
    }
}
