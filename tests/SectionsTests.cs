/*
 * Tests level streaming, tag-based state switching, version buttons and the LOD window, each
 * driven through Host frames, keys and GUI clicks. SectionsTest holds the shared helpers: name
 * lookups, GUI record checks, tagged objects, key presses spread over frames, GUI clicks one per
 * frame, and an assert that exactly one state group is active. The streaming tests register level
 * builders with Host and move CharacterController objects in and out of trigger boxes along x.
 * They then check which roots exist and what was logged. The switcher tests count frames closely,
 * because loading and state changes are expected on particular frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public abstract class SectionsTest : SceneTest
{
    protected static bool Has(string name) { return GameObject.Find(name) != null; }

    protected static bool Drawn(string kind, string text)
    {
        // Text is compared trimmed, so padding around a label or button caption doesn't matter.
        return Host.gui.Any(c => c.kind == kind && c.text.Trim() == text);
    }

    protected static GameObject Tagged(string tag, string name = null, Transform parent = null)
    {
        GameObject go = Make(name ?? tag, parent);
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// The key is held for one frame and released the next; the final Clear also drops the shift
    /// key.
    /// </summary>
    protected static void Press(KeyCode key, bool shift = false)
    {
        Host.keys.Add(key);
        if (shift) Host.keys.Add(KeyCode.LeftShift);
        Frames(1);
        Host.keys.Remove(key);
        Frames(1);
        Host.keys.Clear();
    }

    /// <summary>
    /// One frame per click, so each click is handled before the next one.
    /// </summary>
    protected static void Click(params string[] texts)
    {
        foreach (string text in texts) { Host.Click(text); Frames(1); }
    }

    protected static void Shows(GameObject[] groups, int state)
    {
        // Expected pattern is true only at index state; for example state 1 of three is false,
        // true, false.
        Assert.Equal(groups.Select((g, i) => i == state), groups.Select(g => g.activeSelf));
    }

    protected static void At(GameObject go, float x) { go.transform.position = new Vector3(x, 0, 0); }
}

public class SectionsLoadingTests : SectionsTest
{
    [Fact]
    public void LevelsLoadInStartSyncOrAsyncAndInAwake()
    {
        // Each level builder makes one root named after its level, which Has then looks for.
        foreach (string level in new[] { "Sync", "Async", "Early" }) { string n = level; Host.RegisterLevel(n, () => Make(n + "_root")); }
        Scene(() =>
        {
            Make("Awake").AddComponent<LoadSceneAwake>().SceneName = "Early";
            Make("Start").AddComponent<LoadSceneAdditive>().SceneName = "Sync";
            var later = Make("Async").AddComponent<LoadSceneAdditive>();
            later.SceneName = "Async";
            later.LoadAsync = true;
        });
        // The Awake loader is expected to have loaded by the end of Scene, the Start loader one
        // frame later, and the async one a frame after that.
        Assert.True(Has("Early_root"));
        Assert.False(Has("Sync_root"));
        Frames(1);
        Assert.True(Has("Sync_root"));
        Assert.False(Has("Async_root"));
        Frames(1);
        Assert.True(Has("Async_root"));
    }
}

public class SectionsStreamingTests : SectionsTest
{
    GameObject wall, player, other;

    void Build(string section)
    {
        Host.RegisterLevel("Hall", () =>
        {
            GameObject root = Make("Hall_root");
            // Inside Hall, a smaller loader box for Sub spans x 1.25 to 1.75, so x 1.5 is inside
            // both it and the Hall box.
            GameObject sub = Make("Sub_bbox", Make("childScenes", root.transform).transform);
            sub.AddComponent<LoadScript>();
            Box(sub, 0.5f);
            At(sub, 1.5f);
            // The wall carries tag B, which is not the first state, so it is expected to start
            // hidden.
            wall = Tagged("B", "Wall", root.transform);
        });
        Host.RegisterLevel("Sub", () => Make("Sub_root"));
        Host.RegisterLevel("Void", () => Make("Stuff"));
        Scene(() =>
        {
            var switcher = Make("Switcher").AddComponent<StateSwitcherTagged>();
            switcher.stateTags = new[] { "A", "B" };
            switcher.enableHotkey = true;
            GameObject box = Make(section + "_bbox");
            // Width 4 around the origin, so x runs from -2 to 2: the player at 0 starts inside,
            // Other at 5 starts outside.
            Box(box, 4);
            box.AddComponent<LoadScript>();
            player = Make("Player");
            player.AddComponent<CharacterController>();
            other = Make("Other");
            other.AddComponent<CharacterController>();
            At(other, 5);
        });
    }

    /// <summary>A trigger box as wide along x as given.</summary>
    static void Box(GameObject go, float width)
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(width, 1, 1);
    }

    [Fact]
    public void EnteringLoadsTheSectionAndLeavingUnloadsIt()
    {
        Build("Hall");
        Frames(1);
        Assert.False(Has("Hall_root"));
        Frames(1);
        Assert.True(Has("Hall_root"));
        Frames(2);
        Assert.False(Has("Sub_root"));
        // Moving into the Sub box while still in Hall must stream Sub in.
        At(player, 1.5f);
        Frames(2);
        Assert.True(Has("Sub_root"));
        At(player, 0);
        Frames(2);
        Assert.False(Has("Sub_root"));
        Assert.False(wall.activeSelf);
        Press(KeyCode.V);
        Assert.True(wall.activeSelf);

        // Leaving Hall while Sub is already unloaded is expected to log the inactive-scene
        // message; Hall_root is expected gone only after the next key press's two frames.
        At(player, 5);
        Frames(1);
        Assert.True(Has("Hall_root"));
        Assert.Contains("Trying to unload inactive scene Sub", Log);
        Press(KeyCode.V);
        Assert.False(Has("Hall_root"));
        Assert.True(wall.activeSelf);

        At(player, 0);
        Frames(2);
        Assert.True(Has("Hall_root"));
        At(player, 5);
        Frames(1);
        // Splitting on the message gives one more piece than occurrences, so this checks that the
        // message was logged exactly twice.
        Assert.Equal(2, Log.Split("Trying to unload inactive scene Sub").Length - 1);
    }

    [Fact]
    public void SectionLeftWhileLoadingUnloadsOnceLoaded()
    {
        Build("Hall");
        Frames(2);
        // The player and Other swap places.
        At(player, 5);
        At(other, 0);
        Frames(2);
        Assert.False(Has("Hall_root"));

        // Swapping back makes Hall unload while it is still loading; the unload is expected to
        // wait until the load finishes one frame later.
        At(player, 0);
        At(other, 5);
        Frames(1);
        Assert.Contains("Trying to unload Hall, scene still loading... waiting to unload", Log);
        Frames(1);
        Assert.True(Has("Hall_root"));
        Frames(1);
        Assert.False(Has("Hall_root"));
    }

    [Fact]
    public void LevelWithoutItsRootLogsAnError()
    {
        // The Void level builds only "Stuff", never a Void_root, so the root lookup is expected to
        // fail.
        Build("Void");
        Frames(2);
        Assert.Contains("ERROR: Scene loaded but sceneRoot not found: Void", Log);
    }
}

public class SectionsStateSwitcherTests : SectionsTest
{
    GameObject[] groups;

    void Build(bool hotkey, bool root = true, bool earlyLoader = false)
    {
        Scene(() =>
        {
            if (earlyLoader) Make("Loader").AddComponent<SectionsEarlyLoader>();
            var switcher = Make("Switcher").AddComponent<StateSwitcherTagged>();
            switcher.stateTags = new[] { "A", "B", "C" };
            // An empty label falls back to the tag: the buttons read "A", "Second" and "C".
            switcher.stateLabels = new[] { "", "Second", "" };
            switcher.enableHotkey = hotkey;
            if (root) switcher.RootNode = switcher.gameObject;
            groups = switcher.stateTags.Select(t => Tagged(t)).ToArray();
        });
        // One frame so every Start has run before a test begins.
        Frames(1);
    }

    [Fact]
    public void VGoesToTheNextStateAndShiftVToThePreviousWrappingAround()
    {
        Build(true);
        Shows(groups, 0);
        Press(KeyCode.V);
        Shows(groups, 1);
        Press(KeyCode.V, true);
        Shows(groups, 0);
        // Shift-V from state 0 wraps to the last state, and V from the last wraps back to 0.
        Press(KeyCode.V, true);
        Shows(groups, 2);
        Press(KeyCode.V);
        Shows(groups, 0);
    }

    [Fact]
    public void ButtonShowsLabelOrTagAndClickGoesToTheNextState()
    {
        Build(false);
        // With the hotkey off, V must not change the state.
        Press(KeyCode.V);
        Shows(groups, 0);
        Assert.True(Drawn("Button", "A"));
        Click("A");
        Shows(groups, 1);
        Frames(1);
        Assert.True(Drawn("Button", "Second"));
    }

    [Fact]
    public void WithoutRootNodeTheHotkeyRunsAndALoaderCallingFromItsStartRegisters()
    {
        Build(true, false);
        Press(KeyCode.V);
        Assert.DoesNotContain("Exception", Log);
        // A clean host, so the second build starts without the first build's objects.
        Host.Reset();
        Build(true, false, true);
        Shows(groups, 0);
        Press(KeyCode.V);
        Shows(groups, 1);
    }
}

/// <summary>A loader that reports its objects from its own Start, before the switcher's.</summary>
public class SectionsEarlyLoader : MonoBehaviour
{
    void Start() { StateSwitcherTagged.GetInstance().NewSceneLoaded(gameObject); }
}

public class SectionsVersionSwitcherTests : SectionsTest
{
    [Fact]
    public void ButtonSelectsItsTagGroupAndStates6And7HideS1()
    {
        GameObject[] groups = null;
        GameObject s1 = null;
        Scene(() =>
        {
            int ui = LayerMask.NameToLayer("UserInterface");
            GameObject cam = Make("UI Camera");
            cam.layer = ui;
            var camera = cam.AddComponent<Camera>();
            camera.orthographic = true;
            // Half the screen height makes one world unit one pixel, so button i sits at pixel x
            // 512 + 40 i.
            camera.orthographicSize = Screen.height / 2f;
            cam.AddComponent<UICamera>();
            var switcher = Make("Versions").AddComponent<StandaloneVersionSwitcher>();
            switcher.stateTags = Enumerable.Range(0, 8).Select(i => "T" + i).ToArray();
            groups = switcher.stateTags.Select(t => Tagged(t)).ToArray();
            switcher.buttons = Enumerable.Range(0, 8).Select(i =>
            {
                GameObject b = Make("Button " + i, cam.transform);
                b.layer = ui;
                b.transform.localPosition = new Vector3(i * 40, 0, 10);
                b.AddComponent<BoxCollider>().size = new Vector3(32, 32, 1);
                return b.AddComponent<UIButton>();
            }).ToArray();
            s1 = Tagged("S1", "Roof");
        });
        // Order 6, 5, 7 checks that S1 is hidden, shown again, then hidden again.
        foreach (int i in new[] { 6, 5, 7 })
        {
            Host.mousePosition = new Vector3(512 + i * 40, 384, 0);
            Frames(1);
            // Hover for one frame, button down for the next, released on the third.
            Host.mouseButtons.Add(0);
            Frames(1);
            Host.mouseButtons.Clear();
            Frames(1);
            Shows(groups, i);
            Assert.Equal(i == 5, s1.activeSelf);
        }
    }
}

public class SectionsLodTests : SectionsTest
{
    [Fact]
    public void XHidesAndShowsThePositionWindow()
    {
        Make("Lod").AddComponent<Lod_GUI_ON_of>();
        Frames(1);
        Assert.True(Drawn("Window", "Position"));
        Press(KeyCode.X);
        Assert.False(Drawn("Window", "Position"));
        Press(KeyCode.X);
        Assert.True(Drawn("Window", "Position"));
    }

    [Fact]
    public void DoOperationAppliesTheTogglesToLodsAndVersions()
    {
        Make("Lod").AddComponent<Lod_GUI_ON_of>();
        GameObject region = Make("Region");
        // LODs 7, 8 and 9 under one region, each holding versions V0 to V10.
        GameObject[] lods = new[] { 7, 8, 9 }.Select(l =>
        {
            GameObject lod = Make("REGION_LOD" + l, region.transform);
            for (int k = 0; k <= 10; k++) Make("V" + k, lod.transform);
            return lod;
        }).ToArray();
        // Unticks LOD 8 and Version 1, then applies; only those are expected to end up inactive.
        Click("LOD 8", "Version 1", "DO Operation");
        foreach (GameObject lod in lods)
        {
            Assert.Equal(!lod.name.EndsWith("8"), lod.activeSelf);
            foreach (Transform v in lod.transform) Assert.Equal(v.name != "V1", v.gameObject.activeSelf);
        }
    }

    [Fact]
    public void CheckAllAndUncheckAllSetEveryToggle()
    {
        Make("Lod").AddComponent<Lod_GUI_ON_of>();
        foreach (bool on in new[] { false, true })
        {
            Click(on ? "Check all" : "UNCheck all");
            Frames(1);
            // All 14 toggles drawn are expected to follow the last button.
            Assert.Equal(Enumerable.Repeat(on, 14), Host.gui.Where(c => c.kind == "Toggle").Select(c => c.state));
        }
    }

    [Fact]
    public void HigherLodHidesTheLowerUntilDestroyedAndABadNameLogs()
    {
        GameObject low = Make("REGION_z1x2y3_LOD1");
        GameObject high = Make("REGION_z1x2y3_LOD2");
        var replace = high.AddComponent<ReplaceLowerLod>();
        // "Tree" doesn't follow the REGION_..._LODn naming, so it is expected to log a name error.
        Make("Tree").AddComponent<ReplaceLowerLod>();
        Frames(1);
        replace.Replace();
        Assert.False(low.activeSelf);
        // Destroying the higher LOD must show the lower one again.
        GameObject.Destroy(high);
        Frames(1);
        Assert.True(low.activeSelf);
        Assert.Contains("ERROR: GameObject name did not match: Tree", Log);
    }

    [Fact]
    public void SetObjectToStaticRemovesItselfInStart()
    {
        GameObject go = Make("Static");
        go.AddComponent<SetObjectToStatic>();
        Assert.NotNull(go.GetComponent<SetObjectToStatic>());
        Frames(1);
        // The component is expected to remove itself during the first frame.
        Assert.Null(go.GetComponent<SetObjectToStatic>());
    }
}
