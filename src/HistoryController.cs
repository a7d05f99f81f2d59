/*
 * Shows the player's stored records. Start sets up the database reference and calls execute, which
 * reads the history node once. It copies that node's battleRecord, chapterRecord and
 * achievementRecord values into three UI texts as strings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Unity.Editor;

public class HistoryController : MonoBehaviour
{
    [Space]
    public DataController dataController;
    [Space]
    public HistoryData historyData;
    [Space]
    public UIReferences uIReferences;
    private DatabaseReference reference;
    private void Start()
    {
        FirebaseApp.DefaultInstance.SetEditorDatabaseUrl("https://quiz-database.example/");
        reference = FirebaseDatabase.DefaultInstance.RootReference;

        execute();
    }

    private void Update()
    {
    }

    public void execute()
    {
        FirebaseDatabase.DefaultInstance
        .GetReference("history").Child("cyrovel")
        .GetValueAsync().ContinueWithOnMainThread(task =>
        {
            // If the read faults or does not complete, the texts are left as they were.
            if (!task.IsFaulted && task.IsCompleted)
            {
                IDictionary dict = (IDictionary)task.Result.Value;
                uIReferences.battleText.text = dict["battleRecord"].ToString();
                uIReferences.chapterText.text = dict["chapterRecord"].ToString();
                uIReferences.achievementText.text = dict["achievementRecord"].ToString();
            }
        });
    }
}
