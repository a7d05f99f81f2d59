using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;
using LitJson;
using System.Collections;
using System.IO;
using UnityEngine;

public class FirebaseScript : MonoBehaviour
{
    private string topicString;
    private JsonData jsonData;
    private DatabaseReference reference;
    private ValueChangedEventArgs eventArgs;

    private void Start()
    {
        topicString = File.ReadAllText(Application.dataPath + "/Script/Database/QuestionAndAnswer.json");
        jsonData = JsonMapper.ToObject(topicString);

        //Set up the Editor before calling into the realtime database.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            var dependencyStatus = task.Result;
            if (dependencyStatus != DependencyStatus.Available)
            {
                UnityEngine.Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                // Firebase Unity SDK is not safe to use here.
            }
        });

        // Get the root reference location of the database.
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://quiz-database.example/");
        reference = FirebaseDatabase.DefaultInstance.RootReference;        
        PopulateData(jsonData);
    }

    //Check if json data exists; return true if exists; otherwise, return false
    public static bool JsonDataContainsKey(JsonData data, string key)
    {
        bool result = false;

        // Check for null
        if (data == null)
        {
            return result;
        }

        // Check if this is an object
        if (!data.IsObject)
        {
            return result;
        }

        // If so, use it as a dictionary
        IDictionary dictionary = data;
        if (dictionary == null)
        {
            return result;
        }

        // Return result
        if (dictionary.Contains(key))
        {
            result = true;
        }

        return result;
    }

    public void PopulateData(JsonData jsonData)
    {
        //Loop to insert and update topic's content to realtime database
        for (int i = 0; i < jsonData.Count; i++)
        {
            for (int j = 0; j < jsonData[i].Count; j++)
            {
                //i is the index of topic; j is the index of checkpoint
                string topicKey = (i + 1).ToString();

                //Create question and answer data
                reference.Child("topic").Child(topicKey).Child("name").SetValueAsync(jsonData[i][j]["topic"].ToString());                
                if (JsonDataContainsKey(jsonData[i][j], "content"))
                {
                    for (int k = 0; k < jsonData[i][j]["content"].Count; k++)
                    {
                        for (int l = 0; l < jsonData[i][j]["content"][k].Count; l++)
                        {
                            for (int m = 0; m < jsonData[i][j]["content"][k][l].Count; m++)
                            {
                                string checkpointKey = (m + 1).ToString();
                                reference.Child("topic").Child(topicKey).Child("checkpoint").Child(checkpointKey).Child("name").SetValueAsync(jsonData[i][j]["content"][k][l][m]["part"].ToString());
                                if (JsonDataContainsKey(jsonData[i][j]["content"][k][l][m], "content"))
                                {
                                    for(int n = 0; n < jsonData[i][j]["content"][k][l][m]["content"].Count; n++)
                                    {
                                        string questionNumber = (n + 1).ToString();
                                        reference.Child("topic").Child(topicKey).Child("checkpoint").Child(checkpointKey).Child("question").Child(questionNumber).Child("question_info").SetValueAsync(jsonData[i][j]["content"][k][l][m]["content"][n]["question"].ToString());
                                        for(int o = 0; o < jsonData[i][j]["content"][k][l][m]["content"][n]["answer"].Count; o++)
                                        {
                                            string answerNumber = (o + 1).ToString();
                                            reference.Child("topic").Child(topicKey).Child("checkpoint").Child(checkpointKey).Child("question").Child(questionNumber).Child("answer_" + answerNumber).SetValueAsync(jsonData[i][j]["content"][k][l][m]["content"][n]["answer"][o]["data"].ToString());
                                            if ((bool)jsonData[i][j]["content"][k][l][m]["content"][n]["answer"][o]["isCorrect"])
                                            {
                                                reference.Child("topic").Child(topicKey).Child("checkpoint").Child(checkpointKey).Child("question").Child(questionNumber).Child("true_answer").SetValueAsync(jsonData[i][j]["content"][k][l][m]["content"][n]["answer"][o]["data"].ToString());
                                            }

                                            reference.Child("topic").Child(topicKey).Child("checkpoint").Child(checkpointKey).Child("question").Child(questionNumber).Child("answer").Child(answerNumber).Child("info").SetValueAsync(jsonData[i][j]["content"][k][l][m]["content"][n]["answer"][o]["data"].ToString());
                                            reference.Child("topic").Child(topicKey).Child("checkpoint").Child(checkpointKey).Child("question").Child(questionNumber).Child("answer").Child(answerNumber).Child("IsCorrect").SetValueAsync((bool)jsonData[i][j]["content"][k][l][m]["content"][n]["answer"][o]["isCorrect"]);                                        
                                        }
                                    }
                                }
                            }
                        }
                    }
                }                
            }
        }
    }
    //Load content of given topic_key and checkpoint_key
    public static void LoadData(string topic_key, string checkpoint_key)
    {
        FirebaseDatabase.DefaultInstance
          .GetReference("topic")
          .Child(topic_key)
          .Child("checkpoint")
          .Child(checkpoint_key)
          .Child("question")
          .GetValueAsync().ContinueWith(task => {
              if (!task.IsFaulted && task.IsCompleted)
              {                  
                  Debug.Log(task.Result.GetRawJsonValue());
              }
          });
    }
    //Record player's last checkpoint
    public void SetLastCheckpoint(DatabaseReference reference, float x, float y)
    {
        reference.Child("history").Child("cyrovel").Child("lastCheckpoint").Child("x").SetValueAsync(x);
        reference.Child("history").Child("cyrovel").Child("lastCheckpoint").Child("y").SetValueAsync(y);    
    }
    //Record player's battle won (if player wins the battle, recalculate the record of battle won. Otherwise, do not update anything)
    public void SetBattleRecord(DatabaseReference reference,int battleRecord)
    {
        reference.Child("history").Child("cyrovel").Child("battleRecord").SetValueAsync(battleRecord);
    }
    //Record player's chapter completes (when player clears a chapter, recalculate the record of chapter complete). Otherwise, do not update anything.
    public void SetChapterRecord(DatabaseReference reference, int chapterRecord)
    {
        reference.Child("history").Child("cyrovel").Child("chapterRecord").SetValueAsync(chapterRecord);
    }
    //Record player's current checkpoint position
    public void SetCurrentCheckpoint(DatabaseReference reference, int currentCheckpoint)
    {
        reference.Child("history").Child("cyrovel").Child("currentCheckpoint").SetValueAsync(currentCheckpoint);
    }
    // Get player's battleRecord from Firebase
    public int GetBattleRecord()
    {
        int batRec = 0;
        FirebaseDatabase.DefaultInstance
            .GetReference("history")
            .Child("cyrovel")
            .GetValueAsync().ContinueWith(task =>
            {
                if (!task.IsFaulted && task.IsCompleted)
                {
                    //Cast DataSnapshot as Firebase's built-in IDictionary which will keep the history and progress information (battle_win, chapter_complete, achievement_total)
                    IDictionary historyInfo = task.Result.Value as System.Collections.IDictionary;
                    batRec = int.Parse((historyInfo?["battleRecord"] ?? 0).ToString());
                }
            }).Wait();
        return batRec;
    }
}
