/*
 * Tests small helpers with the simulated host: the debug window, the FPS counter, the cursor
 * manager, GUI styles, path building and parsing, hierarchy queries, tangent computation and two
 * motion samples. Gui flattens the GUI records into "kind:text" strings so a whole frame can be
 * compared at once. Press holds a key for one frame. Near compares vectors within 0.01. Timed
 * tests count frames and rely on the host's default frame time, which the FPS test sets to 0.04 s
 * part way through.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class UtilitiesTests : SceneTest
{
    static string[] Gui() { return Host.gui.Select(c => c.kind + ":" + c.text).ToArray(); }

    static void Press(KeyCode key)
    {
        Host.keys.Add(key);
        Host.Frame();
        // Clear releases every key, not just this one.
        Host.keys.Clear();
        Host.Frame();
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    [Fact]
    public void DebugWindowTogglesOnBackslashAndShowsSortedLabels()
    {
        Make("Debug").AddComponent<DebugWindow>();
        DebugWindow debug = DebugWindow.GetInstance();
        debug.Print("b", "1");
        debug.Print("a", "2");
        Host.Frame();
        // Hidden by default: printing alone draws nothing until Backslash.
        Assert.Empty(Host.gui);
        Press(KeyCode.Backslash);
        // Labels come out sorted by key, a before b, each as a key label then a value label.
        Assert.Equal(new[] { "Box:", "Label:a: ", "Label:2", "Label:b: ", "Label:1" }, Gui());
        debug.Print("a", "3");
        // A null value is expected to remove b, and c, never set, is not added.
        debug.Print("b", null);
        debug.Print("c", null);
        Host.Frame();
        Assert.Equal(new[] { "Box:", "Label:a: ", "Label:3" }, Gui());
        Press(KeyCode.Backslash);
        Assert.Empty(Host.gui);
        Assert.DoesNotContain("ERROR", Log);
        Make("Second").AddComponent<DebugWindow>();
        Assert.Contains("ERROR: Multiple instances of DebugWindow found", Log);
    }

    [Fact]
    public void FpsPrintsTheAverageIntoTheDebugWindowEveryHalfSecond()
    {
        ExampleScene.Load();
        ExampleScene.ApplyInput("Backslash");
        // The first average appears on frame 25, which is half a second at 0.02 s per frame, and
        // reads 50.00.
        Frames(24);
        Assert.DoesNotContain("Label:FPS: ", Gui());
        Host.Frame();
        Assert.Contains("Label:50.00", Gui());
        // At 0.04 s per frame, 12 frames make 0.48 s and keep the old value; the 13th passes half
        // a second and shows 1 / 0.04 = 25.00.
        Time.deltaTime = 0.04f;
        Frames(12);
        Assert.Contains("Label:50.00", Gui());
        Host.Frame();
        Assert.Contains("Label:25.00", Gui());
    }

    [Fact]
    public void CursorManagerStartsWithCursor0AndIgnoresIdsPastTheEnd()
    {
        Texture2D first = new Texture2D(), second = new Texture2D();
        Scene(() => Make("Cursors").AddComponent<CursorManager>().Cursors = new[]
        {
            new CursorManager.CursorDescriptor { Cursor = first, Hotspot = new Vector2(1, 2) },
            new CursorManager.CursorDescriptor { Cursor = second, Hotspot = new Vector2(3, 4) },
        });
        // No cursor is set until the first frame.
        Assert.Null(Host.cursor);
        Host.Frame();
        Assert.Same(first, Host.cursor);
        Assert.Equal(new Vector2(1, 2), Host.cursorHotspot);
        CursorManager.Instance.SetCursor(1);
        // Id 2 is past the two descriptors, so the cursor stays on the second.
        CursorManager.Instance.SetCursor(2);
        Assert.Same(second, Host.cursor);
        Assert.Equal(new Vector2(3, 4), Host.cursorHotspot);
    }

    [Fact]
    public void GuiGlobalsBuildsStylesInAwakeAndSkinsTheFirstOnGui()
    {
        Texture2D area = new Texture2D(), bar = new Texture2D();
        // Styles are expected to be built in Awake, inside Scene, with the first texture as the
        // normal background and the second as the hover background.
        Scene(() => Make("GUI").AddComponent<GUIGlobals>().Textures = new[] { area, bar });
        GUIStyle button = GUIGlobals.StyleButtonShaded;
        Assert.Same(area, button.normal.background);
        Assert.Same(bar, button.hover.background);
        Assert.Same(area, GUIGlobals.StyleWidgetArea.normal.background);
        Assert.Same(bar, GUIGlobals.StyleWidgetBar.normal.background);
        // The skin is not applied until the first GUI frame.
        Assert.NotSame(button, GUI.skin.button);
        Host.Frame();
        Assert.Same(button, GUI.skin.button);
        Assert.Same(GUIGlobals.StyleWidgetArea, GUI.skin.window);
        Assert.Same(GUIGlobals.StyleLabel, GUI.skin.label);
        // A replaced skin is not overwritten later, so styling happens only once.
        GUI.skin = new GUISkin();
        Host.Frame();
        Assert.NotSame(button, GUI.skin.button);
    }

    [Fact]
    public void PathsAreAbsoluteUnderDataPathOrRelative()
    {
        string d = Application.dataPath + "/";
        Assert.Equal(d + "_project/_scenes/Main.unity", PathUtils.GetScenePath("Main"));
        Assert.Equal("_project/_scenes/Main.unity", PathUtils.GetScenePath("Main", true));
        Assert.Equal(d + "_export/abc.galderel", PathUtils.GetAssetBundlePath("abc"));
        Assert.Equal("_export/abc.galderel", PathUtils.GetAssetBundlePath("abc", true));
        Assert.Equal("D:/Projekte/GalnoLix/regions/abc.galderel", PathUtils.GetAssetBundleExternalPath("abc"));
        Assert.Equal(d + "datamodel.xml", PathUtils.GetModelXmlPath());
        Assert.Equal("datamodel.xml", PathUtils.GetModelXmlPath(true));
        Assert.Equal(d + "galderel-project.xml", PathUtils.GetProjectXmlPath());
        Assert.Equal("galderel-project.xml", PathUtils.GetProjectXmlPath(true));
        Assert.True(File.Exists(PathUtils.GetHelpPdfPath()));
        Assert.Equal("Resources/HelpDocument.pdf", PathUtils.GetHelpPdfPath(true));

        // Backslashes turn into slashes; a leading "." or ".." goes under dataPath, "/" stays
        // absolute, and anything else stays relative.
        Assert.Equal(d + "../up/R.galderel", PathUtils.GetAssetBundlePath("..\\up\\", "R"));
        Assert.Equal(d + "./x/R.galderel", PathUtils.GetAssetBundlePath("./x/", "R"));
        Assert.Equal("/abs/R.galderel", PathUtils.GetAssetBundlePath("/abs/", "R"));
        Assert.Equal("rel/R.galderel", PathUtils.GetAssetBundlePath("rel\\", "R"));

        // Arguments 1, 2, 3 come out as z3x1y2.
        string region = PathUtils.GetRegionName(1, 2, 3);
        Assert.Equal("REGION_z3x1y2", region);
        Assert.Equal("REGION_z3x1y2_ROOT", PathUtils.GetRegionRootName(region));
    }

    [Fact]
    public void FileKindsAndHostAndPortAreReadFromTheName()
    {
        Assert.True(PathUtils.IsImageFile("img/a.png"));
        Assert.False(PathUtils.IsImageFile("a.txt"));
        Assert.True(PathUtils.IsAssetBundleFile("r/a.galderel"));
        Assert.False(PathUtils.IsAssetBundleFile("a.xml"));
        Assert.True(PathUtils.IsTextFile("a.xml"));
        Assert.False(PathUtils.IsTextFile("a.png"));

        Assert.Equal(new[] { "proxy.lan", "8080" }, PathUtils.GetHostAndPortFromUrl("http://proxy.lan:8080/x"));
        // With no port in the URL, 80 is expected.
        Assert.Equal(new[] { "proxy.lan", "80" }, PathUtils.GetHostAndPortFromUrl("http://proxy.lan/x"));
        Assert.Equal(new[] { "proxy.lan", "3128" }, PathUtils.GetHostAndPortFromUrl("proxy.lan:3128"));
        Assert.Equal(new[] { "proxy.lan", "3128" }, PathUtils.GetHostAndPortFromUrl("proxy.lan:3128/x"));
    }

    [Fact]
    public void AllProjectXmlPathsListsOnlyTheXmlFilesOfTheExportFolder()
    {
        string export = PathUtils.GetExportFolderPath();
        // The folder is deleted first, so the missing-folder warning and the empty result are
        // checked.
        if (Directory.Exists(export)) Directory.Delete(export, true);
        Assert.Empty(PathUtils.GetAllProjectXmlPaths());
        Assert.Contains("WARNING: AssetBundle export path not found: " + export, Log);
        Directory.CreateDirectory(export + "sub");
        try
        {
            foreach (string f in new[] { "p.xml", "b.galderel", "n.txt", "sub/q.xml" }) File.WriteAllText(export + f, "");
            // Only XML files directly in the folder count; .galderel and .txt files and the XML
            // file in sub are left out.
            Assert.Equal(new[] { export + "p.xml" }, PathUtils.GetAllProjectXmlPaths());
        }
        finally { Directory.Delete(export, true); }
    }

    [Fact]
    public void HierarchyHelpersPickChildrenByLevelAndRegionKeysParse()
    {
        GameObject root = Make("root"), c1 = Make("c1", root.transform), c2 = Make("c2", root.transform);
        GameObject gg1 = Make("gg1", Make("g1", c1.transform).transform);
        System.Func<Transform[], string> names = ts => string.Join(",", ts.Select(t => t.name));
        Assert.Equal("c1,c2", names(root.GetComponentsInDirectChildren<Transform>()));
        // Level 1 means grandchildren and level 2 great-grandchildren.
        Assert.Equal("g1", names(root.GetComponentsInChildrenAtLevel<Transform>(1)));
        Assert.Equal("gg1", names(root.GetComponentsInChildrenAtLevel<Transform>(2)));
        // Up to a level the root is included by default; with both flags false it is left out.
        Assert.Equal("root,c1,c2,g1", names(root.GetComponentsInChildrenUpToLevel<Transform>(1)));
        Assert.Equal("c1,c2,g1,gg1", names(root.GetComponentsInChildrenUpToLevel<Transform>(2, false, false)));
        c1.AddComponent<BoxCollider>(); c1.AddComponent<BoxCollider>(); gg1.AddComponent<BoxCollider>();
        // Two colliders on c1 give two entries, one per component.
        Assert.Equal("c1,c1,gg1", names(root.GetComponentsInChildrenUpToLevel<BoxCollider>(2).Select(b => b.transform).ToArray()));
        c2.SetActive(false);
        // Inactive children are skipped unless true is passed.
        Assert.Equal("c1", names(root.GetComponentsInDirectChildren<Transform>()));
        Assert.Equal("c1,c2", names(root.GetComponentsInDirectChildren<Transform>(true)));

        // The region key's x, y and z come back in x, y, z order.
        Assert.Equal(new Vector3(5, 7, 3), "tile_z3x5y7".GetRegionTMSIndices());
    }

    static Vector4[] Tangents(float u)
    {
        var mesh = new Mesh
        {
            vertices = new[] { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(0, 2, 0), new Vector3(2, 2, 0) },
            normals = Enumerable.Repeat(new Vector3(0, 0, 1), 4).ToArray(),
            uv = new[] { new Vector2(0, 0), new Vector2(u, 0), new Vector2(0, 1), new Vector2(u, 1) },
            triangles = new[] { 0, 2, 1, 2, 3, 1 },
        };
        TangentSolver.calculateMeshTangents(mesh);
        return mesh.tangents;
    }

    [Fact]
    public void TangentsAreUnitAlongUAndMirroredUFlipsW()
    {
        foreach (float u in new[] { 1f, -1f })
        {
            Vector4[] tangents = Tangents(u);
            Assert.Equal(4, tangents.Length);
            foreach (Vector4 t in tangents)
            {
                Near(new Vector3(u, 0, 0), new Vector3(t.x, t.y, t.z));
                // For u -1 the tangent is expected to point along -x, with w -1.
                Assert.Equal(u, t.w);
            }
        }
    }

    [Fact]
    public void MoveSampleSlidesTwoUnitsAlongXAndBack()
    {
        GameObject go = Make("Cube");
        go.transform.position = new Vector3(1, 2, 3);
        go.AddComponent<MoveSample>();
        // After 55 frames the cube is expected 2 units along x, and 50 frames later back at the
        // start.
        Frames(55);
        Near(new Vector3(3, 2, 3), go.transform.position);
        Frames(50);
        Near(new Vector3(1, 2, 3), go.transform.position);
    }

    [Fact]
    public void RotateSampleTurnsAQuarterAboutXAndBack()
    {
        GameObject go = Make("Cube");
        go.AddComponent<RotateSample>();
        // After 70 frames forward is expected to point down, a quarter turn about x; 50 frames
        // later it points along z again.
        Frames(70);
        Near(new Vector3(0, -1, 0), go.transform.forward);
        Frames(50);
        Near(new Vector3(0, 0, 1), go.transform.forward);
    }

    [Fact]
    public void SampleInfoDrawsItsLabelsAndItsButtonOpensTheITweenPage()
    {
        const string url = "http://itween.pixelplacement.com";
        Make("Info").AddComponent<SampleInfo>();
        Host.Frame();
        Assert.Equal(new[] { "Label", "Label", "Button" }, Host.gui.Select(c => c.kind));
        Assert.StartsWith("iTween works with C#", Host.gui[1].text);
        // The button text is the page address, and clicking it must open exactly that address.
        Assert.Equal(url, Host.gui[2].text);
        Assert.Empty(Host.openedUrls);
        Host.Click(url);
        Host.Frame();
        Assert.Equal(new[] { url }, Host.openedUrls);
    }
}
