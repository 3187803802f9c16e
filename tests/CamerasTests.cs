/*
 * Drives the camera scripts through scripted frames and asserts what they do. It covers the
 * controller that registers cameras, switches between them and notifies listeners; the shared
 * camera base; the fly, orbit and walk cameras; the keyboard and mouse input that feeds their six
 * analog axes; and MouseLook. CamerasTest supplies the helpers: Cam places a labelled camera at
 * the origin, and Step applies one input line and then runs frames. Input lines name keys, axis
 * values such as "Vertical=1", mouse buttons M0 and M1, and "@x,y" for the pointer. Near accepts
 * vectors that differ by less than 1e-3.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using A = CameraScript.Axis;

public abstract class CamerasTest : SceneTest
{
    protected static T Cam<T>(string label, Transform parent = null) where T : CameraScript
    {
        return ExampleScene.Cam<T>(label, parent, Vector3.zero);
    }

    protected static void Step(string line, int frames = 1) { ExampleScene.ApplyInput(line); Frames(frames); }
    protected static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
    protected static Vector3 Fwd(float pitch, float yaw) => Quaternion.Euler(pitch, yaw, 0) * Vector3.forward;
    protected static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 1e-3f, want + " != " + got);

    // MOVE_X, MOVE_Y, MOVE_Z, ROTATE_YAW, ROTATE_PITCH, ZOOM
    protected static void Axes(CameraScript c, params float[] want) =>
        Assert.Equal(want, Enumerable.Range(1, 6).Select(i => c.GetAnalogAxis((A)i)));

    /// <summary>
    /// Indices 1 to 6 are the six axes in the order listed above. Filling them all with a sentinel
    /// such as 9 shows which axes a later frame overwrites.
    /// </summary>
    protected static void SetAll(CameraScript c, float v) { for (int i = 1; i <= 6; i++) c.SetAnalogAxis((A)i, v); }

    // A UI camera with a widget under the screen's centre.
    protected static void Ui()
    {
        GameObject ui = Make("UI");
        ui.layer = LayerMask.NameToLayer("UserInterface");
        // Placed 1000 units below the world, its orthographic view of 384 units half-height frames
        // only the widget. The widget, 10 units ahead at local x and y 0, sits under screen centre
        // (512,384), the point the input tests use for "over the GUI".
        ui.transform.position = V(0, -1000, 0);
        var cam = ui.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = 384;
        ui.AddComponent<UIController>();
        GameObject w = Make("Widget", ui.transform);
        w.layer = ui.layer;
        w.transform.localPosition = V(0, 0, 10);
        w.AddComponent<BoxCollider>().size = V(32, 32, 1);
    }
}

/// <summary>
/// Records in call order the messages a camera switch sends: OnActivateCamera to the new camera's
/// own object, and CameraChanged with the camera to registered listeners.
/// </summary>
public class CamerasProbe : MonoBehaviour
{
    public string got = "";
    void OnActivateCamera() { got += "on;"; }
    void CameraChanged(CameraScript c) { got += c.Label + ";"; }
}

public class CamerasControllerTests : CamerasTest
{
    /// <summary>
    /// Builds a controller named Cams with cameras c0 to c(n-1) as children and InitialCam c1. The
    /// optional more callback adds extra children before the scene starts.
    /// </summary>
    static CameraController Rig(int n, System.Action<Transform> more = null)
    {
        CameraController cc = null;
        Scene(() =>
        {
            cc = Make("Cams").AddComponent<CameraController>();
            cc.InitialCam = "c1";
            for (int i = 0; i < n; i++) Cam<CamFly>("c" + i, cc.transform);
            more?.Invoke(cc.transform);
        });
        return cc;
    }

    static string Current => CameraController.Instance.GetCurrentCam().Label;

    [Fact]
    public void InitialCamAfterHalfSecondKeyZeroIsTenthNextCamWraps()
    {
        CameraController cc = Rig(10);
        // Every camera stays active for 24 frames. By frame 27 the controller has deactivated all
        // but the initial one, c1.
        Frames(24);
        Assert.True(cc.GetCameras().All(c => c.gameObject.activeSelf));
        Frames(3);
        Assert.Equal(new[] { "c1" }, cc.GetCameras().Where(c => c.gameObject.activeSelf).Select(c => c.Label));
        // Alpha0 is the tenth hotkey, so with ten cameras it selects c9. NextCam from the last
        // camera wraps to c0.
        Step("Alpha0");
        Assert.Equal("c9", Current);
        cc.NextCam();
        Assert.Equal("c0", Current);
    }

    [Fact]
    public void DuplicateAndInactiveLeftOutHotkeysSkipUnknownLogged()
    {
        // A second c0 is rejected with a log line, and the inactive "off" is never registered,
        // which leaves c0, c1 and c2.
        CameraController cc = Rig(3, t => { Cam<CamFly>("c0", t); Cam<CamFly>("off", t).gameObject.SetActive(false); });
        Assert.Contains("already a camera registered with label `c0`", Log);
        Assert.Equal(new[] { "c0", "c1", "c2" }, cc.GetCameras().Select(c => c.Label));
        // With c1's hotkey turned off, Alpha2 goes to c2. That leaves no camera for Alpha3, so
        // pressing it keeps c2 current.
        cc.GetCameras()[1].AutoRegisterHotkey = false;
        Frames(30);
        Step("Alpha2");
        Assert.Equal("c2", Current);
        Step("Alpha3");
        Assert.Equal("c2", Current);
        cc.ActivateCamByLabel("off");
        Assert.Contains("ERROR: Camera not found: off", Log);
    }

    [Fact]
    public void SwitchHandsOverPoseAndTellsCameraAndListeners()
    {
        CameraController cc = Rig(2);
        Frames(30);
        CameraScript c0 = cc.GetCameras()[0], c1 = cc.GetCameras()[1];
        // After the delay c1 is the current camera, and this pose is what the switch must hand
        // over.
        c1.SetPosition(V(1, 2, 3));
        c1.SetDirection(V(10, 20, 0));
        var own = c0.gameObject.AddComponent<CamerasProbe>();
        var listener = Make("Listener").AddComponent<CamerasProbe>();
        cc.InformOnCameraChange(listener.gameObject);
        // With KeepPosition at its default, activating c0 copies c1's position and direction. It
        // also sends OnActivateCamera to c0's object and CameraChanged(c0) to the listener.
        cc.ActivateCamByLabel("c0");
        Near(V(1, 2, 3), c0.transform.position);
        Near(V(10, 20, 0), c0.GetDirection());
        Assert.Equal("on;", own.got);
        Assert.Equal("c0;", listener.got);
        // With KeepPosition off, c1 keeps its own pose instead of taking c0's origin.
        cc.KeepPosition = false;
        c0.SetPosition(Vector3.zero);
        cc.ActivateCamByLabel("c1");
        Near(V(1, 2, 3), c1.transform.position);
    }
}

public class CamerasBaseTests : CamerasTest
{
    [Fact]
    public void AwakeSetsCullDistancesResetRestoresStartPose()
    {
        CamFly fly = null;
        // layerCullSpherical is set true in the callback so that the check below shows the camera
        // turning it back off.
        Scene(() => (fly = Cam<CamFly>("f")).camera.layerCullSpherical = true);
        var want = new float[32];
        // Each Detail_ layer gets its far cull distance, and every other of the 32 layers stays at
        // 0.
        foreach (var (size, far) in new[] { ("Small", 25f), ("Medium", 80f), ("Large", 130f), ("ExtraLarge", 250f) })
            want[LayerMask.NameToLayer("Detail_" + size)] = far;
        Assert.Equal(want, fly.camera.layerCullDistances);
        Assert.False(fly.camera.layerCullSpherical);

        fly.SetPosition(V(1, 2, 3));
        fly.SetDirection(V(10, 20, 0));
        // The pose set before this frame is the one ResetCamera restores; later changes don't
        // replace it.
        Frames(1);
        fly.SetPosition(Vector3.zero);
        fly.SetDirection(Vector3.zero);
        fly.ResetCamera();
        Near(V(1, 2, 3), fly.transform.position);
        Near(V(10, 20, 0), fly.transform.eulerAngles);
    }

    [Fact]
    public void FrustumIsMainCamerasOncePerFrame()
    {
        CamFly fly = Cam<CamFly>("f");
        // Untagged so that the frustum must come from the separate MainCamera-tagged object rather
        // than from fly's own camera.
        fly.tag = "Untagged";
        GameObject main = Make("Main");
        main.tag = "MainCamera";
        main.AddComponent<Camera>();
        main.transform.position = V(0, 0, -50);
        Frames(1);
        Plane[] planes = fly.GetFrustrumPlanes();
        Assert.Equal(GeometryUtility.CalculateFrustumPlanes(main.camera), planes);
        main.transform.position = V(5, 5, 5);
        // Within a frame the same array comes back even though the main camera moved. The next
        // frame recomputes it.
        Assert.Same(planes, fly.GetFrustrumPlanes());
        Frames(1);
        Assert.Equal(GeometryUtility.CalculateFrustumPlanes(main.camera), fly.GetFrustrumPlanes());
    }
}

public class CamerasFlyTests : CamerasTest
{
    [Fact]
    public void MoveZFliesForwardTenTimesFasterWithShift()
    {
        CamFly fly = Cam<CamFly>("f");
        fly.SetDirection(V(0, 90, 0));
        // Two frames of full Vertical move 0.1, so 0.05 per frame along +x at yaw 90. One frame
        // with LeftShift adds 0.5, ten times as much.
        Step("Vertical=1", 2);
        Near(V(0.1f, 0, 0), fly.transform.position);
        Step("Vertical=1 LeftShift");
        Near(V(0.6f, 0, 0), fly.transform.position);
    }

    [Fact]
    public void MoveYRotateZoomAndCollisionUsesController()
    {
        CamFly fly = null;
        // fly gets a CharacterController before the scene starts. bare has none, so with Collision
        // on its move produces the logged NullReferenceException.
        Scene(() => (fly = Cam<CamFly>("f")).gameObject.AddComponent<CharacterController>());
        fly.Collision = true;
        CamFly bare = Cam<CamFly>("b");
        bare.Collision = true;
        // E drives MOVE_Y, and one frame lifts fly by 0.05.
        Step("E");
        Near(V(0, 0.05f, 0), fly.transform.position);
        Assert.Contains("ERROR: NullReferenceException", Log);
        // One frame of KeypadPlus zoom is expected to take fly from y 0.05 to -249.95.
        Step("KeypadPlus");
        Near(V(0, -249.95f, 0), fly.transform.position);
        // An axis value of 100 turns 1.5 degrees in one frame. Positive pitch tilts the view up,
        // hence the negative pitch passed to Fwd.
        fly.SetAnalogAxis(A.ROTATE_YAW, 100);
        fly.SetAnalogAxis(A.ROTATE_PITCH, 100);
        Step("");
        Near(Fwd(-1.5f, 1.5f), fly.transform.forward);
    }
}

public class CamerasOrbitTests : CamerasTest
{
    /// <summary>
    /// The target at (1,2,3) is assigned inside the Scene callback, before the orbit camera runs
    /// its first frame.
    /// </summary>
    static CamOrbit Orbit()
    {
        Transform t = Make("Target").transform;
        t.position = V(1, 2, 3);
        CamOrbit orbit = null;
        Scene(() => (orbit = Cam<CamOrbit>("o")).CamTarget = t);
        return orbit;
    }

    [Fact]
    public void SitsBehindTargetYawOrbitsWithDamping()
    {
        CamOrbit orbit = Orbit();
        Transform t = orbit.CamTarget;
        Frames(1);
        // With no input the camera sits 10 units behind the target along -z.
        Near(V(1, 2, -7), orbit.transform.position);
        // Yaw 500 turns only 0.2 degrees in the first frame, while the camera stays 10 units from
        // the target along its own forward axis.
        orbit.SetAnalogAxis(A.ROTATE_YAW, 500);
        Frames(1);
        Assert.Equal(0.2f, orbit.transform.eulerAngles.y, 3);
        Near(t.position - orbit.transform.forward * 10, orbit.transform.position);
    }

    [Fact]
    public void PitchClampedZoomAndSetTargetReplacesOwnTarget()
    {
        CamOrbit orbit = Orbit();
        Transform t = orbit.CamTarget;
        orbit.MinPitchRotation = -10; orbit.MaxPitchRotation = 20;
        // High damping and zoom speed let a single frame reach the pitch limits.
        orbit.DampingRotation = orbit.DampingZoom = 50;
        orbit.SpeedZoom = 2000;
        orbit.SetAnalogAxis(A.ROTATE_PITCH, -5000);
        Step("KeypadPlus");
        // A large negative pitch stops at MaxPitchRotation 20. The opposite one stops at -10,
        // which eulerAngles reports as 350, and the zoom leaves the distance at 8.
        Assert.Equal(20f, orbit.transform.eulerAngles.x, 3);
        orbit.SetAnalogAxis(A.ROTATE_PITCH, 10000);
        Step("");
        Assert.Equal(350f, orbit.transform.eulerAngles.x, 3);
        Assert.Equal(8f, Vector3.Distance(t.position, orbit.transform.position), 3);

        // SetTarget with a point creates an OrbitCamTarget object there. A second call destroys
        // that object by the next frame but leaves the originally assigned target alone.
        orbit.SetTarget(V(5, 0, 0));
        GameObject first = GameObject.Find("OrbitCamTarget");
        Near(V(5, 0, 0), first.transform.position);
        orbit.SetTarget(V(6, 0, 0));
        Frames(1);
        Assert.False(first);
        Assert.True(t);
        Assert.Equal(8f, Vector3.Distance(V(6, 0, 0), orbit.transform.position), 3);
        // OnActivateCamera puts the assigned target t back as CamTarget.
        orbit.OnActivateCamera();
        Assert.Same(t, orbit.CamTarget);
        Step("KeypadPlus", 5);
        Assert.Equal(5f, Vector3.Distance(t.position, orbit.transform.position), 3);
    }
}

public class CamerasWalkTests : CamerasTest
{
    [Fact]
    public void MoveZDrivesMotorForwardAndWalks()
    {
        CamWalk walk = Cam<CamWalk>("w");
        var motor = walk.GetComponent<CharacterMotor>();
        // At yaw 90 forward input becomes world +x on the CharacterMotor, and three frames walk
        // 0.24, which is 0.08 per frame.
        walk.transform.rotation = Quaternion.Euler(0, 90, 0);
        Step("Vertical=1", 3);
        Near(Vector3.right, motor.inputMoveDirection);
        Near(V(0.24f, 0, 0), walk.transform.position);
        // Horizontal alone then points along -z, the body's right side at this yaw, with length
        // 0.25 for input 0.5.
        Step("Horizontal=0.5");
        Near(V(0, 0, -0.25f), motor.inputMoveDirection);
    }

    [Fact]
    public void ButtonsReachMotorYawTurnsBodyPitchTiltsCamObject()
    {
        GameObject eye = Make("Eye");
        eye.AddComponent<Camera>();
        CamWalk walk = null;
        // eye is the child that pitches, while the body only yaws.
        Scene(() => { walk = Cam<CamWalk>("w"); eye.transform.parent = walk.transform; walk.CamObject = eye; });
        var motor = walk.GetComponent<CharacterMotor>();
        // "+Jump +Run" holds those buttons for one frame, and the following empty line releases
        // them.
        Step("+Jump +Run");
        Assert.True(motor.inputJump && motor.inputRun);
        Step("");
        Assert.False(motor.inputJump || motor.inputRun);
        walk.SetAnalogAxis(A.ROTATE_YAW, 100);
        walk.SetAnalogAxis(A.ROTATE_PITCH, 100);
        Frames(1);
        Near(Fwd(0, 1.5f), walk.transform.forward);
        Near(Fwd(-1.5f, 1.5f), eye.transform.forward);
    }

    [Fact]
    public void ActivationTweensToFloorWithMotorOff()
    {
        GameObject floor = Make("Floor");
        floor.layer = LayerMask.NameToLayer("Floor");
        // The floor's top is at y 0 and it spans x -50 to 50, so away at x 500 has no floor under
        // it.
        floor.transform.position = V(0, -0.5f, 0);
        floor.AddComponent<BoxCollider>().size = V(100, 1, 100);
        CamWalk walk = Cam<CamWalk>("w"), away = Cam<CamWalk>("a");
        walk.transform.position = V(2, 5, 0);
        away.transform.position = V(500, 5, 0);
        var motor = walk.GetComponent<CharacterMotor>();
        // Activation over the floor disables the motor and starts a descent. away, with nothing
        // below, keeps its motor on and stays where it is.
        walk.OnActivateCamera();
        away.OnActivateCamera();
        Assert.False(motor.enabled);
        Assert.True(away.GetComponent<CharacterMotor>().enabled);
        Frames(25);
        // Midway the height is between 2.5 and 4.5. After 52 frames it rests at 1.9 and the motor
        // is back on.
        Assert.InRange(walk.transform.position.y, 2.5f, 4.5f);
        Frames(27);
        Near(V(2, 1.9f, 0), walk.transform.position);
        Near(V(500, 5, 0), away.transform.position);
        Assert.True(motor.enabled);
    }
}

public class CamerasInputTests : CamerasTest
{
    [Fact]
    public void KeysGoToAxesReleaseSendsZeroOnce()
    {
        CamOrbit c = Cam<CamOrbit>("k");
        // MOVE_X takes Horizontal and MOVE_Z takes Vertical. E sets MOVE_Y to 1 and KeypadPlus
        // sets ZOOM to 0.05.
        Step("Horizontal=0.3 Vertical=-0.7 E KeypadPlus");
        Axes(c, 0.3f, 1, -0.7f, 0, 0, 0.05f);
        // With E and Q both held MOVE_Y is -1, and Plus with Minus gives -0.05.
        Step("E Q KeypadPlus KeypadMinus");
        Axes(c, 0, -1, 0, 0, 0, -0.05f);
        // After the sentinel 9, releasing the keys zeroes only MOVE_Y and ZOOM, the axes those
        // keys were driving. A second idle frame zeroes nothing.
        SetAll(c, 9);
        Step("");
        Axes(c, 9, 0, 9, 9, 9, 0);
        SetAll(c, 9);
        Step("");
        Axes(c, 9, 9, 9, 9, 9, 9);
    }

    [Fact]
    public void ButtonsPickRotationOrMovementReleaseSendsZeros()
    {
        Ui();
        CamOrbit c = Cam<CamOrbit>("m");
        // M0 routes the mouse deltas to ROTATE_YAW and ROTATE_PITCH, and M1 routes them to MOVE_X
        // and MOVE_Z. Releasing the button zeroes all six axes even though Mouse_X still moves.
        Step("Mouse_X=2 Mouse_Y=3 M0");
        Axes(c, 0, 0, 0, 2, 3, 0);
        Step("Mouse_X=4 Mouse_Y=5 M1");
        Axes(c, 4, 0, 5, 0, 0, 0);
        Step("Mouse_X=6");
        Axes(c, 0, 0, 0, 0, 0, 0);
    }

    [Fact]
    public void NoButtonInvertedWheelAndIgnoredOverGui()
    {
        Ui();
        CamOrbit c = Cam<CamOrbit>("m");
        var mouse = c.GetComponent<MouseInputController>();
        mouse.NoButtonControlType = MouseInputController.ControlType.MOVEMENT;
        mouse.Inverted = true;
        // Inverted buttonless movement negates the deltas 1 and 2 but leaves the wheel's 0.5 as it
        // is.
        Step("Mouse_X=1 Mouse_Y=2 Mouse_ScrollWheel=0.5");
        Axes(c, -1, 0, -2, 0, 0, 0.5f);
        // Over the widget at screen centre every axis stays 0 despite the button, mouse and wheel
        // input.
        Step("@512,384 M0 Mouse_X=7 Mouse_Y=7 Mouse_ScrollWheel=0.5");
        Assert.True(UIController.MouseOverGui);
        Axes(c, 0, 0, 0, 0, 0, 0);
    }

    [Fact]
    public void WheelKeepsKeypadZoomAndSendsZeroOnce()
    {
        Ui();
        CamOrbit c = Cam<CamOrbit>("z");
        // Keypad zoom gives 0.05, wheel input then replaces it with its own value, and the idle
        // frame after that sends a single 0.
        Step("KeypadPlus");
        Assert.Equal(0.05f, c.GetAnalogAxis(A.ZOOM));
        Step("Mouse_ScrollWheel=0.2");
        Assert.Equal(0.2f, c.GetAnalogAxis(A.ZOOM));
        Step("");
        Assert.Equal(0f, c.GetAnalogAxis(A.ZOOM));
    }

    /// <summary>
    /// Joins the GUI texts with "|", which is why the expected strings below contain it.
    /// </summary>
    static string Gui => string.Join("|", Host.gui.Select(g => g.text));

    [Fact]
    public void MouseOverGuiOnUiCollidersShownInDebugWindow()
    {
        Ui();
        Make("Debug").AddComponent<DebugWindow>();
        GameObject world = Make("World");
        // With the UI view centred on (0,-1000) and 384 units half-height, screen point (10,10)
        // falls on this collider. It is not on the UserInterface layer, so it doesn't count as
        // GUI.
        world.transform.position = V(-502, -1374, 10);
        world.AddComponent<BoxCollider>().size = V(32, 32, 1);
        Step("@512,384 Backslash");
        Assert.True(UIController.MouseOverGui);
        Assert.Contains("MouseOverGui: |True", Gui);
        Step("@10,10");
        Assert.False(UIController.MouseOverGui);
        Assert.Contains("MouseOverGui: |False", Gui);
    }
}

public class CamerasMouseLookTests : CamerasTest
{
    [Fact]
    public void LeftDragAndRemoteRotationTurnItWithTheVerticalAngleClamped()
    {
        GameObject go = Make("Look");
        var body = go.AddComponent<Rigidbody>();
        var look = go.AddComponent<MouseLook>();
        // Without M0 the mouse is ignored, though the Rigidbody's rotation is frozen.
        Step("Mouse_X=1 Mouse_Y=2");
        Assert.True(body.freezeRotation);
        Near(Vector3.forward, go.transform.forward);
        // Each mouse unit turns 15 degrees: x 1 yaws 15, and y 2 pitches up 30.
        Step("Mouse_X=1 Mouse_Y=2 M0");
        Near(Fwd(-30, 15), go.transform.forward);
        // y 10 would add 150 degrees up but stops at 60.
        Step("Mouse_Y=10 M0");
        Near(Fwd(-60, 15), go.transform.forward);
        // Over two frames remoteRotation adds 15 degrees of yaw and lowers the pitch by 15.
        look.remoteRotation = new Vector2(1, -1);
        Step("", 2);
        Near(Fwd(-45, 30), go.transform.forward);
        // setYRotation(-100) is clamped to 60 degrees down.
        look.setYRotation(-100);
        Near(Fwd(60, 30), go.transform.forward);
    }
}
