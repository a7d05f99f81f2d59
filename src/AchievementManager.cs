/*
 * Keeps the achievements as two matched lists, the names and the progress each needs, with an
 * AchievementState for each. Awake makes this the shared instance. AddAchievementProgress adds to
 * the named achievement's progress; the first time it reaches its goal the achievement is achieved
 * and the history record's achievementRecord goes one up in the online database.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Database;

public class AchievementManager : MonoBehaviour
{
    public static AchievementManager instance;
    [Space]
    public List<string> achievementNames = new List<string>();
    [Space]
    public List<float> achievementGoals = new List<float>();
    [Space]
    public List<AchievementState> achievementStates = new List<AchievementState>();

    private void Awake()
    {
        instance = this;
        foreach (string achievementName in achievementNames)
        {
            achievementStates.Add(new AchievementState());
        }
    }

    public void AddAchievementProgress(string name, float amount)
    {
        int index = achievementNames.IndexOf(name);
        if (index < 0)
        {
            Debug.LogWarning("No achievement named " + name);
            return;
        }

        AchievementState state = achievementStates[index];
        state.Progress += amount;
        if (!state.Achieved && state.Progress >= achievementGoals[index])
        {
            state.Achieved = true;
            DatabaseReference history = FirebaseDatabase.DefaultInstance.GetReference("history").Child("cyrovel");
            history.GetValueAsync().ContinueWith(task =>
            {
                if (!task.IsFaulted && task.IsCompleted)
                {
                    IDictionary dict = task.Result.Value as IDictionary;
                    int achievementRecord = int.Parse((dict?["achievementRecord"] ?? 0).ToString());
                    history.Child("achievementRecord").SetValueAsync(achievementRecord + 1);
                }
            });
        }
    }
}
