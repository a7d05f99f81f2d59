/*
 * Builds the chapter list. Start sets the next scene to the storyline and calls execute. Execute
 * takes one pooled button per chapter in DataController, labels it and passes its index so the
 * button can style itself. It then stores the current chapter index as chapterRecord in the online
 * database.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;

public class ChapterController : MonoBehaviour
{
    [Space]
    public DataController dataController;
    [Space]
    public SceneController sceneController;
    [Space]
    public Transform chapterHolder;
    [Space]
    public SimpleObjectPool chapterPoolObject;


    List<GameObject> chapterObjects = new List<GameObject>();

    private DatabaseReference reference;
    private void Start()
    {
        FirebaseApp.DefaultInstance.SetEditorDatabaseUrl("https://quiz-database.example/");
        reference = FirebaseDatabase.DefaultInstance.RootReference;

        sceneController.sceneToLoad = "Scenes/Storyline";
        execute();
    }

    private void Update()
    {
        
    }

    public void execute()
    {
        for (int i = 0; i < dataController.applicationData.allChaptersData.Length; i++)
        {
            GameObject chapterButton = chapterPoolObject.GetObject();
            chapterButton.transform.SetParent(chapterHolder);
            chapterButton.transform.localScale = new Vector3(1, 1, 1);

            ChapterButton chapterButtonScript = chapterButton.GetComponent<ChapterButton>();
            // For index 0 the label reads "Chapter 1" on one line and the chapter name on the
            // next.
            chapterButtonScript.Setup("Chapter " + (i+1) + "\n" + dataController.applicationData.allChaptersData[i].name, dataController.applicationData.allChaptersData[i].image, i);

            chapterObjects.Add(chapterButton);
        }

        // The record follows the current chapter index each time execute runs.
        reference.Child("history").Child("cyrovel").Child("chapterRecord").SetValueAsync(dataController.applicationData.currentChapterIndex);
    }

}
