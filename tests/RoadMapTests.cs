/*
 * Plays one chapter's road map. It builds the data, move and scene controllers in the Battle
 * scene, loads RoadMap and wires a RoadMapController to hand-made checkpoints and flags. It then
 * steps frames of a tenth of a second and checks the hero's position, the chapter's checkpoint
 * index, the stored history record and the Storyline scene that follows the last move.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoadMapTests : World
{
    /// <summary>
    /// Each test starts from a fresh world in the Battle scene, with the history record reset to
    /// zeros by World.
    /// </summary>
    public RoadMapTests() : base("Battle") { }

    [Fact]
    public void HeroWalksToTheNextCheckpointAndEndsTheChapterAtTheCastle()
    {
        DataController dataController = BattleScene.Make<DataController>("DataController");
        // Three checkpoint slots in the data, matching the three checkpoint transforms built
        // below.
        ChapterData chapter = new ChapterData { allCheckpointsData = new CheckpointData[3] };
        dataController.applicationData = new BasedData { allChaptersData = new[] { chapter } };
        MoveController moveController = BattleScene.Make<MoveController>("MoveController");
        moveController.speed = 2.5f;
        moveController.lastCheckpoint = new Vector2(0, 0);
        SceneController sceneController = BattleScene.Make<SceneController>("SceneController");
        Frames(1);
        sceneController.sceneToLoad = "Scenes/RoadMap";
        sceneController.execute();
        Frames(1);

        RoadMapController roadMap = BattleScene.Make<RoadMapController>("RoadMapController");
        roadMap.dataController = dataController;
        roadMap.moveController = moveController;
        roadMap.sceneController = sceneController;
        roadMap.firebaseScript = BattleScene.Make<FirebaseScript>("FirebaseScript");
        roadMap.playerImage = new GameObject("Hero").transform;
        roadMap.playerImage.position = new Vector3(9, 9, 0);
        roadMap.finishFlag = new List<GameObject> { new GameObject("Flag1"), new GameObject("Flag2") };
        roadMap.chapterRoadMapHolder = new List<GameObject> { new GameObject("RoadMap1"), new GameObject("RoadMap2") };
        // Checkpoint i sits at x = 0.4 + 2i, y = -1.2, so x is 0.4, 2.4 and 4.4.
        for (int i = 0; i < 3; i++)
        {
            Transform checkpoint = new GameObject("Checkpoint" + i).transform;
            checkpoint.position = new Vector3(0.4f + 2 * i, -1.2f, 0);
            roadMap.chapter1CheckpointTransform.Add(checkpoint);
        }
        // Flags start hidden so the later check that the first flag is active shows that the
        // chapter end turned it on.
        foreach (GameObject flag in roadMap.finishFlag) flag.SetActive(false);

        Frames(1);
        Assert.True(roadMap.chapterRoadMapHolder[0].activeSelf);
        Assert.False(roadMap.chapterRoadMapHolder[1].activeSelf);
        Frames(1);
        // The hero was placed at (9, 9), so this expects it to be moved onto
        // moveController.lastCheckpoint, (0, 0).
        Assert.Equal(new Vector3(0, 0, 0), roadMap.playerImage.position);

        moveController.SwitchState();
        Frames(4);
        // Four frames of 0.1 s at speed 2.5 give 2.5 × 0.4 = 1.0 along x.
        Assert.Equal(1f, roadMap.playerImage.position.x, 3);
        Frames(5);
        Assert.False(moveController.isMoving);
        Assert.Equal(1, chapter.currentCheckpointIndex);
        // The write lands in a database continuation, so this polls for up to five seconds, and a
        // whole number is read back as a long.
        WaitFor(() => Stored("currentCheckpoint").Equals(1L));
        IDictionary<string, object> last = (IDictionary<string, object>)Stored("lastCheckpoint");
        Assert.Equal(2.0, System.Convert.ToDouble(last["x"]), 3);
        Assert.Equal(0.0, System.Convert.ToDouble(last["y"]), 3);
        Assert.Equal("Scenes/Storyline", sceneController.sceneToLoad);

        moveController.SwitchState();
        // After seven frames the scene is still RoadMap with the flag hidden, and the eighth frame
        // moves to Storyline with type "End".
        Frames(7);
        Assert.Equal("RoadMap", SceneManager.GetActiveScene().name);
        Assert.False(roadMap.finishFlag[0].activeSelf);
        Frames(1);
        Assert.Equal("Storyline", SceneManager.GetActiveScene().name);
        Assert.Equal("End", sceneController.storylineType);
        Assert.True(roadMap.finishFlag[0].activeSelf);
        // At the chapter end the record is expected back at checkpoint 0, with no lastCheckpoint
        // key.
        Assert.Equal(0L, Stored("currentCheckpoint"));
        Assert.Null(Stored("lastCheckpoint"));
    }
}
