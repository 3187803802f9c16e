/*
 * Tests the example scene's camera switching and the log4net wiring. The scene test runs 30
 * frames, presses key 2, and checks that the Orbit camera becomes active and becomes Camera.main.
 * The logging tests first clear two private static "initialized" flags and the log4net
 * configuration, so each test configures logging from scratch. They then check wrapper reuse, when
 * logging turns on, line formats and order, and how resources are copied to temp files.
 */
using System.IO;
using System.Reflection;
using galnoLix.logger;
using log4net;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
    [Fact]
    public void ExampleSceneRunsAndKey2SwitchesToOrbit()
    {
        ExampleScene.Load();
        Frames(30);
        // After 30 frames Fly is expected to be the current camera.
        Assert.Equal("Fly", CameraController.Instance.GetCurrentCam().Label);
        ExampleScene.ApplyInput("Alpha2");
        Host.Frame();
        Assert.Contains("[CameraController] Switching to camera Orbit", Log);
        CameraScript cam = CameraController.Instance.GetCurrentCam();
        Assert.Equal("Orbit", cam.Label);
        Assert.True(cam.gameObject.activeSelf);
        Assert.Equal(cam.camera, Camera.main);
    }
}

public class LoggingTests : SceneTest
{
    /// <summary>Both configuration flags are static, so each test starts from an unconfigured log4net.</summary>
    static void ResetLogging()
    {
        // Both flags are cleared before the log4net reset, so the next registry configures logging
        // again.
        typeof(WOIlog4netManager).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        typeof(GALDERELLog4netLoggerRegistry).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        LogManager.ResetConfiguration(typeof(WOIlog4netManager).Assembly);
    }

    [Fact]
    public void RegistryConfiguresLog4netAndHandsOutWrappers()
    {
        ResetLogging();
        GameObject go = Make("Logging");
        // Added while inactive, so the registry hasn't configured logging when the first wrapper
        // is requested.
        go.SetActive(false);
        var registry = go.AddComponent<GALDERELLog4netLoggerRegistry>();
        var fps = Make("Fps").AddComponent<FpsScript>();
        var early = registry.GetLogger(fps);
        // The same component must get the same wrapper back, still disabled at this point.
        Assert.Same(early, registry.GetLogger(fps));
        Assert.True(early.IsDisabled());

        // Activating configures log4net, and the early wrapper must then log.
        go.SetActive(true);
        early.Info("early");
        Assert.Contains("INFO  FpsScript - early", Log);
        Assert.Single(Log.Split('\n'), l => l.StartsWith("INFO  FpsScript - logger started for FpsScript"));

        GALDERELLogWrap wrap = GALDERELLog4netLoggerRegistry.FindAndGetLoggerFor(Make("Debug").AddComponent<DebugWindow>());
        wrap.Warn("hello");
        int started = Log.IndexOf("DebugWindow - logger started for DebugWindow");
        // "logger started" must appear before the first warning.
        Assert.True(started >= 0 && started < Log.IndexOf("WARN  DebugWindow - hello"));

        WOIlog4netManager.GetLogger(typeof(StartTests)).Error("direct");
        Assert.Contains("ERROR StartTests - direct", Log);
    }

    [Fact]
    public void ResourceIsWrittenToATempFileAndAMissingOneGivesNull()
    {
        ResetLogging();
        Make("Logging").AddComponent<GALDERELLog4netLoggerRegistry>();
        string path = UnityResourceUtils.WriteRessourceToTmpFile("log4net");
        // Byte-for-byte compare with the XML under Resources; the temp file is then deleted.
        Assert.Equal(File.ReadAllBytes(Application.dataPath + "/Resources/log4net.xml"), File.ReadAllBytes(path));
        File.Delete(path);

        Assert.Null(UnityResourceUtils.WriteRessourceToTmpFile("missing"));
        Assert.Contains("WARN  UnityResourceUtils - can't find / load ressource named missing", Log);
    }
}
