/*
 * Plays a list of storyline lines with a typewriter effect and then moves to the next scene. The
 * scene the player came from, the first entry in SceneController's history, together with its
 * storylineType, decides both which storyline is shown and which scene follows. A click while a
 * line is typing shows it at once, a click after that starts the next line, and a click past the
 * last line or a held Escape leaves the scene. The IE_BuildTypeWriterText reference doubles as the
 * is-typing flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StorylineController : MonoBehaviour
{
    [Space]
    public DataController dataController;
    [Space]
    public MoveController moveController;
    [Space]
    public SceneController sceneController;
    [Space]
    public Text displayText;
    [Space]
    public Image storylineBackgroundPanel;
    [Space]
    public DialogObjectReferences dialogObjectReferences;
    /// <summary>
    /// Delay per character; a 20-character line takes 21 steps, about 2.1 seconds.
    /// </summary>
    private float speed = 0.1f;//Second
    private string fullText = "";
    private int lineIndex;
    private int checkpointIndex;
    private int checkpointLimit;
    private IEnumerator IE_BuildTypeWriterText;
    private List<string> sceneList = new List<string>();
    private StorylineData[] storylinePool;


    // Use this for initialization
    void Start()
    {
        lineIndex = 0;
        // This is the same list instance SceneController keeps, so a later execute call changes
        // what sceneList holds.
        sceneList = sceneController.GetSceneHistory();
        storylinePool = LoadStoryLine(storylinePool);
        checkpointIndex = dataController.GetCurrentChapter().currentCheckpointIndex;
        checkpointLimit = dataController.GetCurrentChapter().allCheckpointsData.Length;

        // An empty storyline starts nothing, and the first click then leaves the scene.
        if (lineIndex < storylinePool.Length) {
            fullText = storylinePool[lineIndex].info;
            IE_BuildTypeWriterText = BuildTypeWriterText();
            StartCoroutine(IE_BuildTypeWriterText);
            // lineIndex points one past the line being typed, which is why the click handler shows
            // element lineIndex - 1.
            lineIndex++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (IE_BuildTypeWriterText != null)
            {
                StopCoroutine(IE_BuildTypeWriterText);
                IE_BuildTypeWriterText = null;
            }
            ChangeScene();
        }

        if(Input.GetMouseButtonDown(0))
        {
            if(IE_BuildTypeWriterText != null)
            {
                StopCoroutine(IE_BuildTypeWriterText);
                DisplayFullText(storylinePool[lineIndex - 1].info);
                IE_BuildTypeWriterText = null;
            }
            else if(lineIndex < storylinePool.Length)
            {
                fullText = storylinePool[lineIndex].info;
                IE_BuildTypeWriterText = BuildTypeWriterText();
                StartCoroutine(IE_BuildTypeWriterText);
                lineIndex++;
            }
            else
            {
                ChangeScene();
            }
        }
    }

    private void ChangeScene()
    {
        // Main_Menu leads to Chapter, Chapter to RoadMap, RoadMap to Battle or, after a chapter
        // end, back to Chapter, and Battle to RoadMap; any other name keeps the current
        // sceneToLoad.
        switch (sceneList[0])
        {
            case "Main_Menu":
                sceneController.sceneToLoad = "Scenes/Chapter";
                break;
            case "Chapter":
                sceneController.sceneToLoad = "Scenes/RoadMap";
                break;
            case "RoadMap":
                if (sceneController.storylineType == "End")
                {
                    sceneController.sceneToLoad = "Scenes/Chapter";
                    dataController.applicationData.currentChapterIndex++;
                    // The key uses the already incremented index: finishing chapter 0 stores
                    // chapter1IsComplete, and ChapterIndex as 1.
                    PlayerPrefs.SetInt("chapter" + dataController.applicationData.currentChapterIndex + "IsComplete", 1);
                    PlayerPrefs.SetInt("ChapterIndex", dataController.applicationData.currentChapterIndex);
                }
                else
                {
                    sceneController.sceneToLoad = "Scenes/Battle";
                }
                break;
            case "Battle":
                sceneController.sceneToLoad = "Scenes/RoadMap";
                break;
            default:
                break;
        }
        // Cleared so a later visit from RoadMap plays the checkpoint storyline rather than the
        // chapter ending.
        sceneController.storylineType = ""; // Reset storylineType back to ""
        sceneController.execute();
    }

    /// <summary>
    /// Load storyline based on scene or condition
    /// </summary>
    private StorylineData[] LoadStoryLine(StorylineData[] storylinePool)
    {
        switch (sceneList[0])
        {
            case "Main_Menu":
                storylinePool = dataController.applicationData.introductionStoryline;
                break;
            case "Chapter":
                storylinePool = dataController.GetCurrentChapter().beginChapterStoryLine;
                // A chapter with no opening lines goes straight to RoadMap; Start still runs on
                // with the empty array.
                if (storylinePool.Length == 0) {
                    sceneController.sceneToLoad = "Scenes/RoadMap";
                    sceneController.execute();
                }
                break;
            case "RoadMap":
                if (sceneController.storylineType == "End")
                {
                    storylinePool = dataController.GetCurrentChapter().endChapterStoryLine;
                }
                else{
                    storylinePool = dataController.GetCurrentChapter().GetCurrentCheckpoint().beginningStoryLine;
                }
                // Speaker panels are shown only for the checkpoint and chapter-end storylines;
                // GetDialog then chooses which dialog is visible.
                dialogObjectReferences.playerPanel.SetActive(true);
                dialogObjectReferences.enemyPanel.SetActive(true);
                break;
            case "Battle":
                storylinePool = dataController.GetCurrentChapter().GetCurrentCheckpoint().endingStoryLine;
                dialogObjectReferences.playerPanel.SetActive(true);
                dialogObjectReferences.enemyPanel.SetActive(true);
                break;
            default:
                break;
        }
        return storylinePool;
    }

    public void DisplayFullText(string fullText)
    {
        displayText.text = fullText;
    }

    public void GetDialog()
    {
        // StartCoroutine runs the coroutine up to its first yield at once, so this reads the new
        // line before Start or Update increments lineIndex.
        if (storylinePool[lineIndex].isPlayer)
        {
            dialogObjectReferences.playerDialog.SetActive(true);
            dialogObjectReferences.enemyDialog.SetActive(false);
        }
        else if (storylinePool[lineIndex].isEnemy)
        {
            dialogObjectReferences.playerDialog.SetActive(false);
            dialogObjectReferences.enemyDialog.SetActive(true);
        }
        else
        {
            dialogObjectReferences.playerDialog.SetActive(false);
            dialogObjectReferences.enemyDialog.SetActive(false);
        }
    }

    IEnumerator BuildTypeWriterText()
    {
        GetDialog();
        // i runs up to Length inclusive so the last step shows the whole line.
        for (int i = 0; i <= fullText.Length; i++)
        {
            displayText.text = fullText.Substring(0, i);
            yield return new WaitForSeconds(speed);
        }
        // Clearing the reference lets the next click advance instead of completing the line.
        IE_BuildTypeWriterText = null;
    }
}
