/*
 * Builds a small cannon scene by hand and drives its scripts. Build makes the result panel, the
 * score text, five life icons and the cannon with two muzzles, registers prefabs for the shells,
 * the small enemy, the boss and the power-up, and adds fire last. Tests spawn clones of those
 * prefabs, send OnTriggerEnter, attack and death messages directly, step frames or seconds, and
 * check the score, icons, Animator parameters and host.Calls.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CannonTests : EngineTest
{
    fire cannon;
    GameObject panel, icons;

    void Build()
    {
        // The result panel starts inactive, so a win or a loss shows as activeSelf turning true.
        panel = Child(new GameObject("Canvas"), "ResultPanel");
        Child(panel, "Title");
        Child(panel, "Msg").AddComponent<Text>();
        panel.SetActive(false);
        NewText("ScoreNum");
        icons = new GameObject("life");
        for (int i = 0; i < 5; i++) Child(icons, "icon" + i);
        GameObject connon = new GameObject("Connon");
        connon.transform.position = new Vector3(-2.5f, 0.23f, 0f);
        connon.AddComponent<MeshRenderer>();
        Child(connon, "muzzle").transform.localPosition = new Vector3(0.3f, 0f, 0.2f);
        Child(connon, "muzzle1").transform.localPosition = new Vector3(0.3f, 0f, -0.2f);
        foreach (string shell in new[] { "bullet", "bullet2" })
            Prefab("shell/" + shell, "bullet", new Vector3(0f, 0f, 270f)).AddComponent<buttle>().speed = 3f;
        Enemy enemy = Prefab("enemy/smallenemy", "enemy", new Vector3(0f, 270f, 0f)).AddComponent<Enemy>();
        enemy.gameObject.AddComponent<Animator>();
        enemy.attackpower = 1;
        Prefab("enemy/boss", "boss", new Vector3(0f, 270f, 0f)).AddComponent<Animator>().gameObject.AddComponent<boss>();
        Prefab("shell/addPower", "Untagged", Vector3.zero).AddComponent<addPower>();
        // AddComponent wakes fire at once, so it is added after the scene and every prefab are in
        // place.
        cannon = connon.AddComponent<fire>();
    }

    static GameObject Prefab(string path, string tag, Vector3 euler)
    {
        // The name is the text after the first slash, so clones of shell/bullet are named
        // bullet(Clone); registering keeps the prefab out of the scene.
        GameObject go = new GameObject(path.Substring(path.IndexOf('/') + 1));
        go.tag = tag;
        go.transform.localEulerAngles = euler;
        Resources.Register(path, go);
        return go;
    }

    static GameObject Spawn(string path, float x)
    {
        GameObject go = (GameObject)Object.Instantiate(Resources.Load(path));
        go.transform.position = new Vector3(x, 0.23f, 0.5f);
        return go;
    }

    static Collider Other(string name, string tag = "bullet")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        return go.AddComponent<Collider>();
    }

    static string Shown(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    static int Count(string name)
    {
        return GameObject.FindGameObjectsWithTag("bullet").Count(b => b.name == name + "(Clone)");
    }

    /// <summary>
    /// One is subtracted for the life object's own Transform; hidden icons are skipped because
    /// inactive children aren't collected.
    /// </summary>
    int IconsShown() { return icons.GetComponentsInChildren<Transform>().Length - 1; }

    [Fact]
    public void ARoundBringsTheBossWhoseDeathWinsAndSendsTheScoreOnce()
    {
        Build();
        host.FingerArray = new[] { "0", "30", "30", "60", "120" };
        RunSeconds(23f);
        Assert.Equal(0.498f, cannon.transform.position.z, 3);
        Assert.Equal(11, GameObject.FindGameObjectsWithTag("enemy").Length);
        GameObject boss = GameObject.Find("boss(Clone)");
        // Five bullet2 hits kill the boss and bring the score to 500, 100 per hit.
        for (int i = 0; i < 5; i++) boss.SendMessage("OnTriggerEnter", Other("bullet2(Clone)"));
        RunFrames(1);
        Assert.Equal("Score:500", Shown("ScoreNum"));
        Assert.True(boss.GetComponent<Animator>().GetBool("death"));
        // death is sent twice to check that the result and the host call happen only once.
        boss.SendMessage("death");
        boss.SendMessage("death");
        Assert.True(panel.activeSelf);
        Assert.Equal("你胜利了", Shown("Msg"));
        Assert.Equal(new[] { "sendToAndroidGameResult(500)" }, host.Calls);
        // Destroy only queues the boss, so it is gone after the next frame.
        RunFrames(1);
        Assert.Null(GameObject.Find("boss(Clone)"));
    }

    [Fact]
    public void AttacksPastTheLastLifeLoseAndSendTheScoreOnce()
    {
        Build();
        RunSeconds(2.1f);
        GameObject enemy = GameObject.Find("smallenemy(Clone)");
        enemy.SendMessage("OnTriggerEnter", Other("bullet(Clone)"));
        // Five attacks of power 1 use up all five icons without losing; the sixth loses and
        // reports the 100 earned by the single hit.
        for (int i = 0; i < 5; i++) enemy.SendMessage("attack");
        RunFrames(3);
        Assert.Equal(0, IconsShown());
        Assert.False(panel.activeSelf);
        enemy.SendMessage("attack");
        RunFrames(3);
        Assert.Equal("你失败了", Shown("Msg"));
        Assert.Equal(new[] { "sendToAndroidGameResult(100)" }, host.Calls);
    }

    [Theory]
    [InlineData(5f, "bullet(Clone)", 4f)]
    [InlineData(5f, "bullet2(Clone)", 3f)]
    [InlineData(1f, "bullet2(Clone)", 0f)]
    public void ABulletScoresAndTakesLifeTwiceForBullet2(float life, string shot, float left)
    {
        Build();
        Enemy enemy = Spawn("enemy/smallenemy", 0f).GetComponent<Enemy>();
        // Worked numbers: life 5 minus 1 for bullet gives 4, minus 2 for bullet2 gives 3, and life
        // 1 with bullet2 ends at 0 and sets death. The untagged rock changes nothing, so the score
        // stays 100.
        enemy.life = life;
        RunFrames(1);
        enemy.gameObject.SendMessage("OnTriggerEnter", Other(shot));
        enemy.gameObject.SendMessage("OnTriggerEnter", Other("rock", "Untagged"));
        RunFrames(1);
        Assert.Equal(left, enemy.life);
        Assert.Equal(100, cannon.score);
        Assert.True(enemy.GetComponent<Animator>().GetBool("hit1"));
        Assert.Equal(left == 0f, enemy.GetComponent<Animator>().GetBool("death"));
    }

    [Fact]
    public void OneEnemyDiesWhileAnotherWalksOnAndAttacks()
    {
        Build();
        GameObject dying = Spawn("enemy/smallenemy", 0f), living = Spawn("enemy/smallenemy", 1f);
        RunFrames(1);
        for (int i = 0; i < 5; i++) dying.SendMessage("OnTriggerEnter", Other("bullet(Clone)"));
        RunFrames(1);
        Assert.True(dying.GetComponent<Animator>().GetBool("death"));
        dying.SendMessage("death");
        RunFrames(1);
        Assert.True(dying == null);
        Assert.False(living.GetComponent<Animator>().GetBool("death"));
        // Three frames have run since spawning, each moving 0.2 × Frame, which gives 0.6 × Frame.
        Assert.Equal(1f - 0.6f * Frame, living.transform.position.x, 4);
        living.SendMessage("attack");
        Assert.Equal(4, IconsShown());
        Assert.False(Spawn("enemy/smallenemy", 1f).GetComponent<Animator>().GetBool("death"));
    }

    [Theory]
    [InlineData(0f, false)]
    [InlineData(-2.3f, true)]
    public void EnemiesWalkUntilTheStopLine(float x, bool stopped)
    {
        Build();
        GameObject enemy = Spawn("enemy/smallenemy", x);
        RunFrames(1);
        // At -2.3 the enemy is at the stop line, so it keeps its x and sets controll to 3; at 0 it
        // walks 0.2 × Frame in one frame.
        Assert.Equal(stopped ? x : x - 0.2f * Frame, enemy.transform.position.x, 4);
        Assert.Equal(stopped ? 3 : 0, enemy.GetComponent<Animator>().GetInteger("controll"));
    }

    [Theory]
    [InlineData(1, 4)]
    [InlineData(2, 3)]
    public void AnAttackHidesTheLastLifeIconsOnePerPoint(int power, int shown)
    {
        Build();
        GameObject enemy = Spawn("enemy/smallenemy", 0f);
        enemy.GetComponent<Enemy>().attackpower = power;
        RunFrames(1);
        enemy.SendMessage("attack");
        // Icons hide from the end: power 1 leaves icon0 to icon3, and power 2 leaves icon0 to
        // icon2.
        for (int i = 0; i < 5; i++) Assert.Equal(i < shown, icons.transform.GetChild(i).gameObject.activeSelf);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void ADeadEnemyDropsAPowerUpOneTimeInFour(int seed, bool drops)
    {
        Build();
        // The seed is set after Build, just before the death whose drop it decides; seed 1 drops
        // and seed 2 doesn't.
        Random.InitState(seed);
        GameObject enemy = Spawn("enemy/smallenemy", 1f);
        RunFrames(1);
        enemy.SendMessage("death");
        RunFrames(1);
        Assert.True(enemy == null);
        Assert.Equal(drops, GameObject.Find("addPower(Clone)") != null);
    }

    [Fact]
    public void ThePowerUpDriftsAndTouchingTheCannonFiresBullet2()
    {
        Build();
        GameObject power = Spawn("shell/addPower", 1f);
        // In 0.55 s the cannon fires two bullets, and the power-up drifts by 17 steps of 0.01
        // while dipping to y 0.225.
        RunSeconds(0.55f);
        Assert.Equal(2, Count("bullet"));
        Assert.Equal(1f - 0.01f * 17, power.transform.position.x, 4);
        Assert.Equal(0.225f, power.transform.position.y);
        // A touch by the muzzle doesn't collect it; a touch by Connon does, switching fire to
        // attackModel 2 and bullet2 shells.
        power.SendMessage("OnTriggerEnter", Other("muzzle", "Untagged"));
        power.SendMessage("OnTriggerEnter", Other("Connon", "Untagged"));
        RunSeconds(0.6f);
        Assert.True(power == null);
        Assert.Equal(2, cannon.attackModel);
        Assert.Equal(2, Count("bullet2"));
    }

    [Theory]
    [InlineData(2.95f, "Untagged", true)]
    [InlineData(0f, "Untagged", false)]
    [InlineData(0f, "enemy", true)]
    public void ABulletFliesUntilPastTheEdgeOrOnAnEnemy(float x, string tag, bool removed)
    {
        Build();
        GameObject bullet = Spawn("shell/bullet", x);
        bullet.SendMessage("OnTriggerEnter", Other("thing", tag));
        RunFrames(1);
        Assert.Equal(removed, bullet == null);
        // Untagged at x 0, the bullet survives and has moved to 0.1 after one frame; at 2.95 it is
        // already past the edge.
        if (!removed) Assert.Equal(0.1f, bullet.transform.position.x, 4);
    }

    [Fact]
    public void TheButtonsReloadTheSceneAndPause()
    {
        // The scene is registered with Build as its setup, so the reload rebuilds it and reassigns
        // cannon.
        SceneManager.Register("Tank Game 1", Build);
        SceneManager.LoadScene("Tank Game 1");
        fire first = cannon;
        // back only asks the host to pause; reset, sent as the host would send it, reloads the
        // scene and destroys the first cannon.
        GameObject.Find("Canvas").AddComponent<btnPress>().gameObject.SendMessage("back");
        HostActivity.UnitySendMessage("Canvas", "reset", "");
        Assert.Equal(new[] { "makePauseUnity()" }, host.Calls);
        Assert.Equal("Tank Game 1", SceneManager.GetActiveScene().name);
        Assert.True(first == null);
        Assert.NotNull(cannon);
    }
}
