/*
 * Drives the chapter road map: it shows the current chapter's map, restores the player image to
 * the last saved checkpoint position, and walks the image checkpoint by checkpoint while the move
 * controller's isMoving flag is set. Each arrival stops movement and saves the position and
 * checkpoint index through FirebaseScript. Reaching the chapter's last checkpoint, the castle,
 * shows the finish flag, resets saved progress in the database and loads the end-of-chapter
 * storyline.
 */
using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using Firebase.Unity.Editor;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class RoadMapController : MonoBehaviour {
    [Space]
    public DataController dataController;
    [Space]
    public MoveController moveController;
    [Space]
    public SceneController sceneController;
    [Space]
    public FirebaseScript firebaseScript;
    [Space]
    public Transform playerImage;
    [Space]
    public GameObject playerObject;

    [Space]
    public List<GameObject> finishFlag = new List<GameObject>();
    [Space]
    public List<GameObject> chapterRoadMapHolder = new List<GameObject>();

    // Checkpoint game objects for each roadmap
    [Space]
    public List<Transform> chapter1CheckpointTransform = new List<Transform>();
    [Space]
    public List<Transform> chapter2CheckpointTransform = new List<Transform>();
    [Space]
    public List<Transform> chapter3CheckpointTransform = new List<Transform>();
    private List<GameObject> checkpointObjects = new List<GameObject>();
    private int chapterIndex;
    private int checkpointIndex;
    float x, y;
    Vector3 castleCheckpoint;
    DatabaseReference reference;
    FirebaseDatabase dbInstance;
    // Use this for initialization
    void Start() {
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://quiz-database.example/");
        reference = FirebaseDatabase.DefaultInstance.RootReference;
        dbInstance = FirebaseDatabase.DefaultInstance;
        sceneController.sceneToLoad = "Scenes/Storyline";
        chapterIndex = dataController.applicationData.currentChapterIndex;
        dbInstance.GetReference("history")
            .Child("cyrovel")
            .Child("lastCheckpoint")
            .GetValueAsync().ContinueWithOnMainThread(task => {
                if (!task.IsFaulted && task.IsCompleted)
                {
                    //Cast DataSnapshot as Firebase's built-in IDictionary which will have the checkpoint information (x and y)
                    IDictionary checkpointInfo = task.Result.Value as System.Collections.IDictionary;

                    // A null raw value means no lastCheckpoint node exists, as after the reset in
                    // Update, so the image keeps its scene position.
                    if (task.Result.GetRawJsonValue() != null)
                    {
                        playerImage.position = new Vector2(float.Parse(checkpointInfo["x"].ToString()), float.Parse(checkpointInfo["y"].ToString()));
                    }
                }
            });
        EnableRoadMap();
        // Chapter indices 0 to 2 pick one of the three checkpoint lists; any other value leaves
        // castleCheckpoint at its zero default.
        switch (chapterIndex)
        {
            case 0:            
                // The last transform in each list is the castle; the same offset as the movement
                // targets is applied so the position comparison in Update can match.
                castleCheckpoint = convertVector(chapter1CheckpointTransform[chapter1CheckpointTransform.Count-1].position);
                break;
            case 1:
                castleCheckpoint = convertVector(chapter2CheckpointTransform[chapter2CheckpointTransform.Count-1].position);
                break;
            case 2:
                castleCheckpoint = convertVector(chapter3CheckpointTransform[chapter3CheckpointTransform.Count-1].position);
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update() {
        // Player moving block
        if (moveController.isMoving) {
            float distance = moveController.speed * Time.deltaTime;
            checkpointIndex = dataController.GetCurrentChapter().currentCheckpointIndex;
            switch(chapterIndex) {
                case 0:                    
                    // The target is the checkpoint after the current one: with
                    // currentCheckpointIndex 2 the image walks toward element 3, offset left and
                    // up.
                    x = chapter1CheckpointTransform[checkpointIndex + 1].position.x - 0.4f; // 0.4f is a constant delta x for player to move to the next checkpoint's position.
                    y = chapter1CheckpointTransform[checkpointIndex + 1].position.y + 1.2f;
                    break;
                case 1:
                    x = chapter2CheckpointTransform[checkpointIndex + 1].position.x - 0.4f;
                    y = chapter2CheckpointTransform[checkpointIndex + 1].position.y + 1.2f;
                    break;
                case 2:
                    x = chapter3CheckpointTransform[checkpointIndex + 1].position.x - 0.4f;
                    y = chapter3CheckpointTransform[checkpointIndex + 1].position.y + 1.2f;
                    break;
            }
            // Holds the position from before this frame's move, so arrival is detected on the
            // frame after the image reaches the target.
            Vector3 player = new Vector2(playerImage.position.x, playerImage.position.y);
            Vector3 targetCheckpoint = new Vector2(x, y);
            playerImage.position = Vector2.MoveTowards(player, targetCheckpoint, distance);

            // Unity's Vector3 equality allows a tiny tolerance, so an exact float match is not
            // required.
            if (player == targetCheckpoint) {
                firebaseScript.SetLastCheckpoint(reference, x, y);
                moveController.SwitchState();
                // Incremented before saving so the database stores the index of the checkpoint
                // just reached, which GameManager reads back on the next start.
                dataController.GetCurrentChapter().currentCheckpointIndex++;
                firebaseScript.SetCurrentCheckpoint(reference, dataController.GetCurrentChapter().currentCheckpointIndex);
            }
        }

        // On reach castle block
        if (playerImage.position == castleCheckpoint)
        {
            sceneController.sceneToLoad = "Scenes/Storyline";
            sceneController.storylineType = "End";
            finishFlag[chapterIndex].SetActive(true);
            // Saved progress is reset so the next chapter starts at checkpoint 0, and setting
            // lastCheckpoint to null removes that node so Start will not restore the castle
            // position.
            reference.Child("history")
                .Child("cyrovel")
                .Child("currentCheckpoint")
                .SetValueAsync(0);
            reference.Child("history")
                .Child("cyrovel")
                .Child("lastCheckpoint")
                .SetValueAsync(null);
            sceneController.execute();            
        }
    }

    /// <summary>
    /// Convert Vector3 to Vector2 with the checkpoint offset
    /// </summary>
    public Vector2 Vector3ToVector2(Vector3 vector3)
    {
        return new Vector2(vector3.x - 0.4f, vector3.y + 1.2f);
    }

    public Vector3 convertVector(Vector3 originalVector)
    {
        // z is 0 so the result can equal the image's position, which is set from 2D vectors.
        return new Vector3(originalVector.x - 0.4f, originalVector.y + 1.2f, 0);
    }
    
    /// <summary>
    /// Just enable RoadMap in scene
    /// </summary>
    public void EnableRoadMap()
    {
        // Only the holder at chapterIndex is shown; if the index is outside the list, every holder
        // is hidden.
        for (int i = 0; i < chapterRoadMapHolder.Count; i++)
        {
            if (i == chapterIndex) {
                chapterRoadMapHolder[i].SetActive(true);
            }
            else{
                chapterRoadMapHolder[i].SetActive(false);
            }
        }
       
    }
}
