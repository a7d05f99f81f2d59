/*
 * Runs the history screen, the game's progress load and the upload script against a database
 * seeded before each test. The tests read values back by path and through Stored. The last test
 * checks the JSON key test on its own.
 */
using System.Collections.Generic;
using Firebase.Database;
using LitJson;
using UnityEngine.UI;
using Xunit;

public class DatabaseTests : World
{
    public DatabaseTests() : base("Main_Menu")
    {
        // All expected numbers below come from these four seeded records.
        History.Child("battleRecord").SetValueAsync(4);
        History.Child("chapterRecord").SetValueAsync(1);
        History.Child("achievementRecord").SetValueAsync(2);
        History.Child("currentCheckpoint").SetValueAsync(1);
    }

    [Fact]
    public void HistoryScreenShowsTheStoredRecords()
    {
        HistoryController history = BattleScene.Make<HistoryController>("HistoryController");
        history.uIReferences = new UIReferences
        {
            battleText = BattleScene.Make<Text>("Battles"),
            chapterText = BattleScene.Make<Text>("Chapters"),
            achievementText = BattleScene.Make<Text>("Achievements"),
        };
        Frames(2);
        Assert.Equal("2", history.uIReferences.achievementText.text);
        Assert.Equal("4", history.uIReferences.battleText.text);
        Assert.Equal("1", history.uIReferences.chapterText.text);
    }

    [Fact]
    public void ProgressLoadCopiesTheRecordsIntoTheGame()
    {
        DataController dataController = BattleScene.Make<DataController>("DataController");
        dataController.applicationData = new BasedData { allChaptersData = new[] { new ChapterData(), new ChapterData() } };
        GameManager gameManager = BattleScene.Make<GameManager>("GameManager");
        gameManager.dataController = dataController;
        gameManager.historyController = BattleScene.Make<HistoryController>("HistoryController");
        gameManager.historyController.historyData = new HistoryData();
        // The history controller is switched off, and its historyData is expected to be filled by
        // GameManager.
        gameManager.historyController.enabled = false;
        Frames(1);
        HistoryData data = gameManager.historyController.historyData;
        // currentCheckpoint 1 is expected in the chapter at index 1, the same index that
        // chapterRecord 1 makes current; the wait covers values that arrive later.
        WaitFor(() => data.achievementTotal == 2 && dataController.applicationData.allChaptersData[1].currentCheckpointIndex == 1);
        Assert.Equal(4, data.battleWin);
        Assert.Equal(1, data.chapterFinish);
        Assert.Equal(1, dataController.applicationData.currentChapterIndex);
    }

    /// <summary>
    /// Blocks on the task's Result, so each read is finished before the assertion runs.
    /// </summary>
    static object Read(string path) => FirebaseDatabase.DefaultInstance.GetReference(path).GetValueAsync().Result.Value;

    [Fact]
    public void QuestionsAreUploadedAndRecordsWritten()
    {
        FirebaseScript firebaseScript = BattleScene.Make<FirebaseScript>("FirebaseScript");
        Frames(1);
        // The upload should write topics, checkpoints, questions and numbered answers under the
        // topic path. The right answer gets true_answer and an IsCorrect flag: 31 for 12 + 19.
        Assert.Equal("Numbers", Read("topic/2/name"));
        Assert.Equal("Old bridge", Read("topic/1/checkpoint/2/name"));
        Assert.Equal("What is 12 + 19?", Read("topic/2/checkpoint/2/question/2/question_info"));
        Assert.Equal("29", Read("topic/2/checkpoint/2/question/2/answer_1"));
        Assert.Equal("31", Read("topic/2/checkpoint/2/question/2/true_answer"));
        Assert.Equal(true, Read("topic/2/checkpoint/2/question/2/answer/2/IsCorrect"));
        Assert.Equal("33", Read("topic/2/checkpoint/2/question/2/answer/3/info"));

        // LoadData is expected to print one JSON object keyed by question number.
        string console = Output(() => FirebaseScript.LoadData("1", "1"), "Lumen");
        JsonData logged = JsonMapper.ToObject(console.Trim());
        Assert.Equal("Which element beats fire?", (string)logged["1"]["question_info"]);

        Assert.Equal(4, firebaseScript.GetBattleRecord());
        DatabaseReference root = FirebaseDatabase.DefaultInstance.RootReference;
        firebaseScript.SetBattleRecord(root, 5);
        firebaseScript.SetChapterRecord(root, 2);
        firebaseScript.SetCurrentCheckpoint(root, 3);
        firebaseScript.SetLastCheckpoint(root, 1.5f, 2f);
        Assert.Equal(5, firebaseScript.GetBattleRecord());
        Assert.Equal(2L, Stored("chapterRecord"));
        Assert.Equal(3L, Stored("currentCheckpoint"));
        // Whole numbers come back as long and fractions as double, so the float 2f for y is read
        // as 2L and 1.5f as 1.5.
        Assert.Equal(new Dictionary<string, object> { ["x"] = 1.5, ["y"] = 2L }, Stored("lastCheckpoint"));
        // Once the history is emptied, GetBattleRecord falls back to 0.
        History.SetValueAsync(null);
        Assert.Equal(0, firebaseScript.GetBattleRecord());
    }

    [Fact]
    public void JsonDataContainsKeyAnswersOnlyForAnObjectWithTheKey()
    {
        Assert.False(FirebaseScript.JsonDataContainsKey(null, "topic"));
        Assert.False(FirebaseScript.JsonDataContainsKey(JsonMapper.ToObject("[1]"), "topic"));
        Assert.False(FirebaseScript.JsonDataContainsKey(JsonMapper.ToObject("{\"part\": 1}"), "topic"));
        Assert.True(FirebaseScript.JsonDataContainsKey(JsonMapper.ToObject("{\"topic\": 1}"), "topic"));
    }
}
