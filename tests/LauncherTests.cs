/*
 * Checks the launcher: each test sets the host's scene code, adds a StartControll object and has
 * the host send it ActionFinish, then reads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LauncherTests : EngineTest
{
    static void Launch()
    {
        new GameObject("StartControll").AddComponent<StartControll>();
        HostActivity.UnitySendMessage("StartControll", "ActionFinish", "");
    }

    [Theory]
    [InlineData(4001, "CatchApple 3")]
    [InlineData(1003, "Hand PAS3")]
    public void ActionFinishLoadsTheSceneOfTheHostsCode(int code, string scene)
    {
        host.SceneNum = code;
        Launch();
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AnUnknownCodeLeavesTheActiveScene()
    {
        SceneManager.LoadScene("Menu");
        // An unmapped code such as 5000 must leave Menu active and keep the StartControll object
        // alive.
        host.SceneNum = 5000;
        Launch();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("StartControll"));
    }
}
