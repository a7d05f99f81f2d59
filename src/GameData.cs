/*
 * Serializable data types describe the game's content and progress: BasedData holds the intro
 * storyline and chapters, each chapter holds checkpoints, each checkpoint holds storylines and
 * questions, and each question holds answers. Chapters and checkpoints carry an index or
 * completion flag that other controllers update as the player advances. HistoryData keeps win and
 * finish counters, and MoveData is a component that survives scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;


[System.Serializable]
public class AnswerData
{
    public string answerText;
    public bool isCorrect;
}
[System.Serializable]
public class BasedData
{      
    [Header("Chapter index")]
    public int currentChapterIndex;
    [Space]
    public StorylineData[] introductionStoryline;
    [Space]
    public ChapterData[] allChaptersData;    
}
[System.Serializable]
public class ChapterData
{
    public string name;
    [Space]
    public Sprite image;
    [Header("Do not modify this unless you know what's happened")]
    public int currentCheckpointIndex;
    [Space]
    public bool isComplete;
    [Space]
    public StorylineData[] beginChapterStoryLine;
    public CheckpointData[] allCheckpointsData;
    public StorylineData[] endChapterStoryLine;
    /// <summary>
    /// Indexes the checkpoint array with currentCheckpointIndex, which RoadMapController increments
    /// on each arrival and GameManager sets from the database; an index at or past the array length
    /// throws IndexOutOfRangeException.
    /// </summary>
    public CheckpointData GetCurrentCheckpoint()
    {
        return allCheckpointsData[currentCheckpointIndex];
    }
}
[System.Serializable]
public class CheckpointData
{
    public string name;
    [Space]
    [Header("Background image (as Sprite)")]
    public Sprite backgroundImage;
    [Space]
    public bool isComplete;
    [Space]
    public StorylineData[] beginningStoryLine;
    [Space]
    public QuestionData[] questions;
    [Space]
    public StorylineData[] endingStoryLine;
    
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
[Serializable]
public class HistoryData
{      
    [Space]
    public int battleWin;
    [Space]
    public int chapterFinish;
    [Space]
    public int achievementTotal;

    public int GetBattleWin()
    {
        return battleWin;
    }

    /// <summary>
    /// These counters grow by one per call, while GameManager overwrites battleWin and
    /// chapterFinish directly with the database values.
    /// </summary>
    public void recordBattle()
    {
        battleWin++;
    }
    public int GetChapterFinish()
    {
        return chapterFinish;
    }
    public void recordChapterFinish()
    {
        chapterFinish++;
    }

}
public class MoveData : MonoBehaviour {
    [Space()]
    public bool isMoving;
    [Space()]
    public Vector2 lastCheckpoint;
    [Space]
    public float speed = 2.5f;

    // Use this for initialization
    void Start () {
        // Keeps this object, and with it isMoving and lastCheckpoint, alive when a new scene
        // loads.
        DontDestroyOnLoad(this.gameObject);
    }
	
	// Update is called once per frame
	void Update () {
    }

    public void SwitchState() {
        isMoving = !isMoving;
    }

    public void recordLastCheckpoint(Vector2 initVector2)
    {
        lastCheckpoint = initVector2;
    }
}
[System.Serializable]
public class QuestionData
{
    public string questionText;
    public AnswerData[] answers;
}

[System.Serializable]
public class StorylineData
{
    public string info;
    public bool isFinish;
    public bool isPlayer;
    public bool isEnemy;
}
