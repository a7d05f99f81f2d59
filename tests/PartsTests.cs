/*
 * Checks small building blocks in the Battle scene: the object pool's reuse of returned objects,
 * the hash helper's upper-case hex output, and the scene controller's record of scenes left.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PartsTests : World
{
    public PartsTests() : base("Battle") { }

    [Fact]
    public void PoolReusesReturnedObjectsAndDestroysStrangers()
    {
        GameObject prefab = new GameObject("Heart");
        prefab.SetActive(false);
        SimpleObjectPool pool = BattleScene.Make<SimpleObjectPool>("HealthPool");
        pool.prefab = prefab;
        SimpleObjectPool other = BattleScene.Make<SimpleObjectPool>("StarPool");
        other.prefab = prefab;

        GameObject heart = pool.GetObject();
        Assert.True(heart.activeSelf);
        pool.ReturnObject(heart);
        Assert.False(heart.activeSelf);
        // A returned object is handed out again first; once it is taken, the next request needs a
        // new one.
        Assert.Same(heart, pool.GetObject());
        Assert.NotSame(heart, pool.GetObject());

        // An object from another pool is not taken in: a warning is logged, the object ends
        // inactive, and the other pool still makes its own.
        string warning = Output(() => other.ReturnObject(heart));
        Assert.Contains("wasn't spawned from", warning);
        Assert.False(heart.activeInHierarchy);
        Assert.NotSame(heart, other.GetObject());
    }

    [Theory]
    [InlineData(HashHelper.HashType.MD5, "900150983CD24FB0D6963F7D28E17F72")]
    [InlineData(HashHelper.HashType.SHA1, "A9993E364706816ABA3E25717850C26C9CD0D89D")]
    [InlineData(HashHelper.HashType.SHA256, "BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD")]
    [InlineData(HashHelper.HashType.SHA512, "DDAF35A193617ABACC417349AE20413112E6FA4E89A97EA20A9EEEE64B55D39A2192992A274FC1A836BA3C23A3FEEBBD454D4423643CE80E2A9AC94FA54CA49F")]
    public void HashHelperGivesUpperCaseHex(HashHelper.HashType type, string hash)
    {
        // Each expected value is the digest of "abc" written in upper-case hexadecimal.
        Assert.Equal(hash, HashHelper.ReturnHash("abc", type));
    }

    [Fact]
    public void SceneControllerRecordsTheSceneItLeavesAndLoadsTheMenu()
    {
        SceneController sceneController = BattleScene.Make<SceneController>("SceneController");
        Frames(1);
        sceneController.sceneToLoad = "Scenes/RoadMap";
        sceneController.execute();
        Frames(1);
        // Leaving Battle for RoadMap records "Battle"; after LoadMenu the history holds only
        // "RoadMap", the scene just left.
        Assert.Equal(new[] { "Battle" }, sceneController.GetSceneHistory());
        sceneController.LoadMenu();
        Frames(1);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "RoadMap" }, sceneController.GetSceneHistory());
    }
}
