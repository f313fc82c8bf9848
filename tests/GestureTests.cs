/*
 * Drives the gesture layer directly: FingerGestures' Raise methods fire finger events as a touch
 * would, a camera tagged MainCamera at z = -10 maps the screen to the world at 108 pixels a unit
 * around (960, 540), and Receiver records which component a tap or long-press message reached. The
 * checks cover camera zoom and pan, the tap and long-press components, and an object that follows
 * the finger.
 */
using System;
using UnityEngine;
using Xunit;

public class GestureTests : EngineTest
{
    class Receiver : MonoBehaviour
    {
        public TBComponent got;
        void OnTap(TBTap tap) { got = tap; }
        void OnLongPress(TBLongPress press) { got = press; }
    }

    static Camera MainCamera()
    {
        Camera cam = new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    [Fact]
    public void ALongPressZoomsBetween5And12UntilTheFingerIsUp()
    {
        Camera cam = MainCamera();
        cam.gameObject.AddComponent<CameraControl>();
        RunFrames(1);
        // Over the next 90 frames (3 s) the size reaches both 5 and 12 and never leaves that
        // range; once the finger is up it stays where it stopped.
        FingerGestures.RaiseFingerLongPress(0, new Vector2());
        float min = 99, max = 0;
        for (int i = 0; i < 90; i++)
        {
            RunFrames(1);
            min = Math.Min(min, cam.orthographicSize);
            max = Math.Max(max, cam.orthographicSize);
        }
        Assert.Equal(5f, min);
        Assert.Equal(12f, max);
        FingerGestures.RaiseFingerUp(0, new Vector2(), 3f);
        float held = cam.orthographicSize;
        RunFrames(10);
        Assert.Equal(held, cam.orthographicSize);
    }

    // A finger moved by (dx, dy) world units drags the camera the other way, within x -10..40 and y -6..6.
    [Theory]
    [InlineData(-3f, -2f, true, 3f, 2f)]
    [InlineData(-50f, 0f, true, 40f, 0f)]
    [InlineData(20f, 0f, true, -10f, 0f)]
    [InlineData(0f, -10f, true, 0f, 6f)]
    [InlineData(0f, 10f, true, 0f, -6f)]
    [InlineData(-3f, -2f, false, 0f, 0f)]
    public void ADragPansTheCameraWithinItsBounds(float dx, float dy, bool sceneScale, float x, float y)
    {
        Camera cam = MainCamera();
        cam.gameObject.AddComponent<CameraControl>();
        CameraControl.SceneScale = sceneScale;
        RunFrames(1);
        Vector2 start = new Vector2(960, 540);
        FingerGestures.RaiseFingerDragBegin(0, start, start);
        // A finger moved dx units sends the camera -dx: dx = -50 asks for +50, held at the bound
        // 40, and with SceneScale off nothing moves.
        FingerGestures.RaiseFingerDragMove(0, new Vector2(960 + dx * 108, 540 + dy * 108), new Vector2());
        // SceneScale is static and this class's setup does not reset it, so it is put back before
        // any assert can fail and leave it off for later tests.
        CameraControl.SceneScale = true;
        Assert.Equal(x, cam.transform.position.x, 3);
        Assert.Equal(y, cam.transform.position.y, 3);
    }

    [Theory]
    [InlineData(2, 1, false)]
    [InlineData(2, 2, true)]
    public void ATapIsRaisedOnlyForItsTapCount(int wanted, int taps, bool raised)
    {
        GameObject go = new GameObject("Button");
        TBTap tap = go.AddComponent<TBTap>();
        Receiver receiver = go.AddComponent<Receiver>();
        tap.tapCount = wanted;
        TBTap heard = null;
        tap.OnTap += t => heard = t;
        // Asking for two taps and getting one raises nothing: RaiseTap returns false, neither the
        // event nor the OnTap message fires, and FingerIndex stays 0.
        Assert.Equal(raised, tap.RaiseTap(1, new Vector2(30, 40), taps));
        Assert.Equal(raised ? tap : null, heard);
        Assert.Equal(raised ? tap : null, receiver.got);
        Assert.Equal(raised ? 1 : 0, tap.FingerIndex);
    }

    [Fact]
    public void ALongPressIsRaisedWithItsFinger()
    {
        GameObject go = new GameObject("Button");
        TBLongPress press = go.AddComponent<TBLongPress>();
        Receiver receiver = go.AddComponent<Receiver>();
        TBLongPress heard = null;
        press.OnLongPress += p => heard = p;
        Assert.True(press.RaiseLongPress(2, new Vector2(30, 40)));
        Assert.Equal(press, heard);
        Assert.Equal(press, receiver.got);
        Assert.Equal(new Vector2(30, 40), press.FingerPos);
    }

    [Fact]
    public void MoveToFingerFollowsFingerDownOnItsDepthPlane()
    {
        MainCamera();
        GameObject go = new GameObject("Cursor");
        go.transform.position = new Vector3(0, 0, 5);
        go.AddComponent<MoveToFinger>();
        // (1176, 432) is 216 pixels right and 108 down from the centre, so at 108 pixels a unit
        // the object lands at (2, -1) and keeps its own z of 5.
        FingerGestures.RaiseFingerDown(0, new Vector2(960 + 216, 540 - 108));
        Assert.Equal(new Vector3(2, -1, 5), go.transform.position);
    }
}
