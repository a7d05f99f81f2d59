/*
 * Loads the player's saved progress from the database at start, copies it into the history and
 * data controllers, and forwards battle queries to the battle controller. Two separate reads of
 * the same history node complete independently, so no order between the two callbacks can be
 * assumed. The values it reads are the ones FirebaseScript writes under battleRecord,
 * chapterRecord and currentCheckpoint.
 */
using Firebase.Database;
using System.Collections;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    [Space]
    public DataController dataController;
    [Space]
    public HistoryController historyController;
    [Space]
    public BattleController battleController;
    private FirebaseDatabase dbInstance;
    // Use this for initialization
    void Start()
    {
        dbInstance = FirebaseDatabase.DefaultInstance;
        execute();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void execute()
    {
        dbInstance.GetReference("history")
            .Child("cyrovel")
            .GetValueAsync().ContinueWith(task => {
                if (!task.IsFaulted && task.IsCompleted)
                {
                    //Cast DataSnapshot as Firebase's built-in IDictionary which will keep the history and progress information (battle_win, chapter_complete, achievement_total)
                    IDictionary historyInfo = task.Result.Value as System.Collections.IDictionary;
                    // Database numbers come back boxed, so each one is turned into text and
                    // parsed; the snapshot must hold battleRecord, chapterRecord and
                    // achievementRecord for these lines to succeed.
                    historyController.historyData.battleWin = int.Parse(historyInfo["battleRecord"].ToString());
                    historyController.historyData.chapterFinish = int.Parse(historyInfo["chapterRecord"].ToString());
                    historyController.historyData.achievementTotal = int.Parse(historyInfo["achievementRecord"].ToString());                    
                }
            });

        //Get chapterRecord & currentCheckpoint from firebase
        dbInstance.GetReference("history")
            .Child("cyrovel")
            .GetValueAsync().ContinueWith(task => {
                if (!task.IsFaulted && task.IsCompleted)
                {
                    //Cast DataSnapshot as Firebase's built-in IDictionary which will have the chapterRecord & currentCheckpoint
                    IDictionary historyInfo = task.Result.Value as System.Collections.IDictionary;
                    dataController.applicationData.currentChapterIndex = int.Parse(historyInfo["chapterRecord"].ToString());
                    // Must follow the chapter index assignment above, because GetCurrentChapter
                    // resolves the chapter from that index and the saved checkpoint belongs to
                    // that chapter.
                    dataController.GetCurrentChapter().currentCheckpointIndex = int.Parse(historyInfo["currentCheckpoint"].ToString());                    
                }
            });        
    }

    public void StartBattle()
    {
        battleController.enabled = true;
    }

    public bool IsGameOver()
    {
        return battleController.IsGameOver();
    }

    public int GetPlayerHealth()
    {
        return battleController.GetPlayerHealth();
    }
}
