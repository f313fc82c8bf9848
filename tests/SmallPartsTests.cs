/*
 * Gives each small standalone script its own test: file save and load, the named timer, the clip
 * player and the pause toggle. It also covers a shell that frees its children, the self-removing
 * transients, the water camera's depth mode, the sprite outline, a per-frame log and the bubble
 * morph. Most tests add the script to a bare GameObject, advance frames or seconds, and check the
 * object's state or the engine log.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The small parts: files, timers, sounds, pause, self-removing objects and effects.</summary>
public class SmallPartsTests : EngineTest
{
    [Fact]
    public void FileUtilsReplacesASavedFileAndLoadsItsLinesJoined()
    {
        // A fresh GUID folder keeps runs apart, and it is deleted with its contents at the end.
        string dir = Path.Combine(Path.GetTempPath(), "smallparts-" + Guid.NewGuid());
        Directory.CreateDirectory(dir);
        FileUtils.SaveFile(dir, "save.txt", "old text");
        // Saving twice under one name replaces the text. Loading drops the line break, so first
        // and second load as firstsecond, and a missing file loads as null.
        FileUtils.SaveFile(dir, "save.txt", "first\nsecond");
        Assert.Equal("firstsecond", FileUtils.LoadFile(dir, "save.txt"));
        Assert.Null(FileUtils.LoadFile(dir, "missing.txt"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void TimerStopsTheRunningTimerAtEachStartAndTotalsThem()
    {
        Timer timer = new Timer();
        timer.StartTimer("grip");
        RunSeconds(1f);
        // Starting a new name stops the running one, so grip holds 1 second. open still gets 0.5
        // at timeScale 0, so timeScale 0 does not stop the timer. The total is 1.5.
        timer.StartTimer("open");
        Time.timeScale = 0f;
        RunSeconds(0.5f);
        timer.StopTimer();
        Assert.Equal(1f, timer.GetTime("grip"), 3);
        Assert.Equal(0.5f, timer.GetTime("open"), 3);
        Assert.Equal(0f, timer.GetTime("none"));
        Assert.Equal(1.5f, timer.GetTotalTime(), 3);
        Time.timeScale = 1f;
        // Once the timer is stopped, a later second adds nothing to open, and starting rest leaves
        // open at 0.5.
        RunSeconds(1f);
        timer.StartTimer("rest");
        Assert.Equal(0.5f, timer.GetTime("open"), 3);
    }

    [Fact]
    public void SoundPlayerPlaysClipN()
    {
        GameObject go = new GameObject("Player");
        AudioSource source = go.AddComponent<AudioSource>();
        SoundPlayer player = go.AddComponent<SoundPlayer>();
        player.Sound = new[] { new AudioClip(), new AudioClip() };
        // Puts clip 1 of Sound on the sibling AudioSource and starts it.
        player.SoundPlay(1);
        Assert.Same(player.Sound[1], source.clip);
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void PressStopUpToDownTogglesTheTimeScale()
    {
        new GameObject("Stop").AddComponent<GetStopUpToDown>();
        HostActivity.UnitySendMessage("Stop", "PressStopUpToDown", "");
        Assert.Equal(0f, Time.timeScale);
        HostActivity.UnitySendMessage("Stop", "PressStopUpToDown", "");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AShellDetachesItsChildrenAndGoes()
    {
        GameObject outer = new GameObject("Shell");
        Child(outer, "Piece");
        // On its first frame, the shell moves Piece to the root and destroys itself.
        outer.AddComponent<shell>();
        RunFrames(1);
        Assert.Null(GameObject.Find("Shell"));
        Assert.Null(GameObject.Find("Piece").transform.parent);
    }

    [Theory]
    [InlineData(typeof(Smoke1), 3f)]
    [InlineData(typeof(mistakeMiss), 0.5f)]
    [InlineData(typeof(tipMiss), 5f)]
    public void ATransientRemovesItselfAfterItsTime(Type script, float life)
    {
        GameObject go = new GameObject("Transient");
        // AddComponent<T> is invoked by reflection because the type comes from the test data. Each
        // object must still exist 0.1 seconds before its life ends and be gone 0.1 seconds after;
        // for example, Smoke1 disappears between 2.9 and 3.1 seconds.
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(go, null);
        RunSeconds(life - 0.1f);
        Assert.NotNull(GameObject.Find("Transient"));
        RunSeconds(0.2f);
        Assert.Null(GameObject.Find("Transient"));
    }

    [Theory]
    [InlineData(DepthTextureMode.None, DepthTextureMode.Depth)]
    [InlineData((DepthTextureMode)2, (DepthTextureMode)2)]
    public void TheWaterCameraTurnsOnDepthOnlyWhenNoneIsSet(DepthTextureMode before, DepthTextureMode after)
    {
        GameObject go = new GameObject("Camera");
        Camera cam = go.AddComponent<Camera>();
        cam.depthTextureMode = before;
        go.AddComponent<AQUAS_Camera>();
        RunFrames(1);
        Assert.Equal(after, cam.depthTextureMode);
    }

    [Fact]
    public void TheOutlineIsOnWithItsColourWhileEnabledAndOffWhenDisabled()
    {
        GameObject go = new GameObject("Sprite");
        SpriteRenderer sprite = go.AddComponent<SpriteRenderer>();
        MiaoBian outline = go.AddComponent<MiaoBian>();
        outline.color = Color.green;
        MaterialPropertyBlock block = new MaterialPropertyBlock();
        RunFrames(1);
        sprite.GetPropertyBlock(block);
        // While the script is enabled, _Outline is 1 with the chosen colour. Disabling it sets
        // _Outline to 0 but keeps the colour.
        Assert.Equal(1f, block.GetFloat("_Outline"));
        Assert.Equal(Color.green, block.GetColor("_OutlineColor"));
        outline.enabled = false;
        sprite.GetPropertyBlock(block);
        Assert.Equal(0f, block.GetFloat("_Outline"));
        Assert.Equal(Color.green, block.GetColor("_OutlineColor"));
    }

    [Fact]
    public void DataGetLogsEachFrame()
    {
        new GameObject("Data").AddComponent<DataGet>();
        RunFrames(3);
        // Three frames must give exactly three TESTING lines.
        Assert.Equal(3, Engine.Logged.FindAll(line => line == "TESTING").Count);
    }

    [Fact]
    public void TheBubbleMorphsBothShapesOverTwiceTTargetWithoutJumps()
    {
        GameObject go = new GameObject("Bubble");
        SkinnedMeshRenderer mesh = go.AddComponent<SkinnedMeshRenderer>();
        go.AddComponent<AQUAS_BubbleMorph>().tTarget = 4f;
        // With tTarget 4, samples are taken at frames 30, 90, 150 and 210. Shape 0 reads 25, 75,
        // 75, 25 and shape 1 reads 25, 25, 75, 75, to whole units, and shape 0 moves at most 1 per
        // frame.
        float[] expect0 = { 25f, 75f, 75f, 25f }, expect1 = { 25f, 25f, 75f, 75f };
        float last = 0f;
        for (int frame = 1; frame < 240; frame++)
        {
            RunFrames(1);
            float weight = mesh.GetBlendShapeWeight(0);
            Assert.InRange(weight - last, -1f, 1f);
            last = weight;
            if (frame % 60 != 30) continue;
            Assert.Equal(expect0[frame / 60], weight, 0);
            Assert.Equal(expect1[frame / 60], mesh.GetBlendShapeWeight(1), 0);
        }
    }
}
