// Goes from a scene to Storyline the way the game does, with the kept DataController and
// SceneController, and builds the Storyline scene's objects.
using UnityEngine;
using UnityEngine.UI;

public class StoryScene
{
    /// <summary>
    /// Public so tests can inspect the kept controllers, the text the storyline types and the
    /// dialog objects it shows.
    /// </summary>
    public DataController dataController;
    public SceneController sceneController;
    public Text displayText;
    public DialogObjectReferences dialog;

    static StorylineData[] Lines(params string[] lines)
    {
        // Speakers alternate: even indexes are the player's and odd ones the enemy's, so
        // Lines("Hi", "Who are you?") gives a player line then an enemy line.
        StorylineData[] story = new StorylineData[lines.Length];
        for (int i = 0; i < lines.Length; i++)
            story[i] = new StorylineData { info = lines[i], isPlayer = i % 2 == 0, isEnemy = i % 2 == 1 };
        return story;
    }

    static ChapterData Chapter(string name, StorylineData[] begin)
    {
        // Both checkpoint entries below hold this one CheckpointData instance.
        CheckpointData checkpoint = new CheckpointData { beginningStoryLine = Lines("A troll blocks the road."), endingStoryLine = Lines("The troll runs away.") };
        return new ChapterData { name = name, beginChapterStoryLine = begin, allCheckpointsData = new[] { checkpoint, checkpoint }, endChapterStoryLine = Lines("The forest is safe.") };
    }

    public StoryScene(string storylineType)
    {
        dataController = BattleScene.Make<DataController>("DataController");
        dataController.applicationData = new BasedData
        {
            introductionStoryline = Lines("Hi", "Who are you?"),
            allChaptersData = new[] { Chapter("The forest", Lines("The forest is dark.")), Chapter("The castle", new StorylineData[0]) },
        };
        sceneController = BattleScene.Make<SceneController>("SceneController");
        Host.Frame(0.1f);
        // The type is set before execute runs; the tests pass "" from the main menu and "End" from
        // the road map.
        sceneController.storylineType = storylineType;
        sceneController.sceneToLoad = "Scenes/Storyline";
        sceneController.execute();
        Host.Frame(0.1f);

        // Built after the second frame, once the scene change has been requested and run.
        StorylineController storyline = BattleScene.Make<StorylineController>("StorylineController");
        storyline.dataController = dataController;
        storyline.sceneController = sceneController;
        storyline.displayText = displayText = BattleScene.Make<Text>("DisplayText");
        storyline.dialogObjectReferences = dialog = new DialogObjectReferences
        {
            playerPanel = Hidden("PlayerPanel"), playerDialog = Hidden("PlayerDialog"),
            enemyPanel = Hidden("EnemyPanel"), enemyDialog = Hidden("EnemyDialog"),
        };
    }

    /// <summary>
    /// The objects start inactive so tests can see which panel and dialog the controller turns on.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
