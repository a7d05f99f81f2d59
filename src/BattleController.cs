/*
 * Runs one quiz battle for the current checkpoint of the current chapter. Start loads the
 * checkpoint's questions, draws pooled health icons for both sides and shows the first question
 * with its answers shuffled. Each AnswerButton click comes back through AnswerButtonClicked, which
 * removes a heart from the enemy or the player and then either shows a question again or ends the
 * checkpoint. EndCheckpoint shows stars, picks the next scene and wires the result button; a win
 * also increments the battle count stored online.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;

public class BattleController : MonoBehaviour
{
    [Space]
    public DataController dataController;
    [Space]
    public SceneController sceneController;
    [Space]
    public MoveController moveController;
    [Space]
    public ObjectPool objectPool;
    [Space]
    public QuestionAndAnswer questionAndAnswer;
    [Space]
    public Player player;
    [Space]
    public Enemy enemy;
    [Space]
    public Canvas canvas;

    private CheckpointData currentCheckpoint;
    private QuestionData[] questionPool;

    private bool isCheckpointActive;
    /// <summary>
    /// Starting player health, which is also the total number of stars shown at the end.
    /// </summary>
    private int playerHealth = 3;
    private int questionIndex;
    private List<GameObject> answerButtonObjects = new List<GameObject>();
    private List<GameObject> enemyHealthObjects = new List<GameObject>();
    private List<GameObject> playerHealthObjects = new List<GameObject>();
    private List<GameObject> starObjects = new List<GameObject>();
    /// <summary>
    /// Answer indices already placed for the current question, so the shuffle never shows the same
    /// answer twice.
    /// </summary>
    private List<int> answerIndexList = new List<int>();

    private DatabaseReference reference;
    private FirebaseDatabase dbInstance;
    private void Start()
    {
        FirebaseApp.DefaultInstance.SetEditorDatabaseUrl("https://quiz-database.example/");
        reference = FirebaseDatabase.DefaultInstance.RootReference;
        dbInstance = FirebaseDatabase.DefaultInstance;

        isCheckpointActive = true;
        questionIndex = 0;

        // The checkpoint comes from DataController's current chapter; both questionPool and the
        // enemy's health are taken from it.
        currentCheckpoint = dataController.GetCurrentChapter().GetCurrentCheckpoint();
        questionPool = currentCheckpoint.questions;

        DisplayBackground();
        DisplayHealth();
        DisplayQuestion();
    }

    private void Update()
    {
        
    }


    private void DisplayHealth()
    {
        for (int i = 0; i < playerHealth; i++)
        {
            GameObject healthIcon = objectPool.healthObjectPool.GetObject();
            healthIcon.transform.SetParent(player.healthHolder);
            healthIcon.transform.localScale = new Vector3(1, 1, 1);

            playerHealthObjects.Add(healthIcon);
        }

        // The enemy gets one heart per question, so 5 questions give 5 enemy hearts and the enemy
        // falls only after every question is answered correctly.
        for (int j = 0; j < questionPool.Length; j++)
        {
            GameObject healthIcon = objectPool.healthObjectPool.GetObject();
            healthIcon.transform.SetParent(enemy.healthHolder);
            healthIcon.transform.localScale = new Vector3(1, 1, 1);

            enemyHealthObjects.Add(healthIcon);
        }
    }
    private void DisplayBackground()
    {
        questionAndAnswer.backgroundPanel.sprite = currentCheckpoint.backgroundImage;
    }
    public void AnswerButtonClicked(bool isCorrect)
    {
        if (isCorrect)
        {
            // A correct answer removes the first enemy heart. questionIndex moves on only while a
            // next question exists, so the last question never indexes past the pool.
            objectPool.healthObjectPool.ReturnObject(enemyHealthObjects[0]);
            enemyHealthObjects.RemoveAt(0);

            if (questionPool.Length > questionIndex + 1)
            {            
                questionIndex++;
            }
        } else
        {
            // A wrong answer costs one player heart and leaves questionIndex alone, so the same
            // question is shown again with its answers reshuffled.
            objectPool.healthObjectPool.ReturnObject(playerHealthObjects[0]);
            playerHealthObjects.RemoveAt(0);
        }

        // The battle ends when either side reaches zero hearts; the flag is cleared first because
        // EndCheckpoint acts only when the checkpoint is inactive.
        if (enemyHealthObjects.Count == 0 || playerHealthObjects.Count == 0)
        {
            isCheckpointActive = false;
            EndCheckpoint();
            return;
        }

        answerIndexList.Clear();
        DisplayQuestion();
    }
    private void DisplayQuestion()
    {
        // Returns the previous buttons to the pool before taking new ones, so the holder never
        // mixes answers from two questions.
        RemoveAnswerButtons();
        
        QuestionData questionData = questionPool[questionIndex];
        questionAndAnswer.questionTextField.text = questionData.questionText;

        for (int i = 0; i < questionData.answers.Length; i++)
        {
            GameObject answerButton = objectPool.answerButtonObjectPool.GetObject();
            answerButton.transform.SetParent(questionAndAnswer.answerHolder);
            answerButton.transform.localScale = new Vector3(1, 1, 1);


            answerButtonObjects.Add(answerButton);
            // Each button gets a distinct random answer, for example order 2, 0, 1 for three
            // answers; correctness travels with the AnswerData, not with the position.
            int randomAnswerIndex = GetRandomAnswerIndex(questionData);
            answerButton.GetComponent<AnswerButton>().Setup(questionData.answers[randomAnswerIndex]);
        }
    }
    private void RemoveAnswerButtons()
    {
        while (answerButtonObjects.Count > 0)
        {
            objectPool.answerButtonObjectPool.ReturnObject(answerButtonObjects[0]);
            answerButtonObjects.RemoveAt(0);
        }
    }
    private void EndCheckpoint()
    {
        if (!isCheckpointActive)
        {
            canvas.resolutionCanvas.SetActive(true);

            // Win branch: one victory-colored star per remaining heart and loss-colored stars for
            // the rest, so 2 hearts left give 2 victory stars and 1 loss star.
            if (playerHealthObjects.Count > 0)
            {
                for (int i = 0; i < playerHealthObjects.Count; i++)
                {
                    GameObject starIcon = objectPool.starObjectPool.GetObject();
                    starIcon.transform.SetParent(canvas.starHolder);
                    starIcon.transform.localScale = new Vector3(1, 1, 1);

                    starIcon.GetComponent<Image>().color = canvas.victoryColor;
                    starObjects.Add(starIcon);
                }

                for (int i = 0; i < playerHealth - playerHealthObjects.Count; i++)
                {
                    GameObject starIcon = objectPool.starObjectPool.GetObject();
                    starIcon.transform.SetParent(canvas.starHolder);
                    starIcon.transform.localScale = new Vector3(1, 1, 1);

                    starIcon.GetComponent<Image>().color = canvas.looseColor;
                    starObjects.Add(starIcon);
                }

                

                // Reads the history node, parses battleRecord (0 before the first record) and writes
                // it back plus one; nothing is written if the read faults.
                dbInstance
                    .GetReference("history").Child("cyrovel")
                    .GetValueAsync().ContinueWith(task =>
                    {
                        if (!task.IsFaulted && task.IsCompleted)
                        {
                            IDictionary dict = task.Result.Value as IDictionary;
                            int battleRecord = int.Parse((dict?["battleRecord"] ?? 0).ToString());
                            reference.Child("history").Child("cyrovel").Child("battleRecord").SetValueAsync(battleRecord += 1);
                        }
                    });

                sceneController.sceneToLoad = "Scenes/Storyline";


                // The next button first flips MoveController's moving state and then loads the
                // storyline scene.
                canvas.nextOrRetryImage.sprite = canvas.nextSprite;
                canvas.nextOrRetryButton.GetComponent<Button>().onClick.AddListener(moveController.SwitchState);
                canvas.nextOrRetryButton.GetComponent<Button>().onClick.AddListener(sceneController.execute);

            } else
            {
                // Loss branch: every star uses the loss color, the title and message change, and
                // the retry button loads the road map scene.
                for (int i = 0; i < playerHealth; i++)
                {
                    GameObject starIcon = objectPool.starObjectPool.GetObject();
                    starIcon.transform.SetParent(canvas.starHolder);
                    starIcon.transform.localScale = new Vector3(1, 1, 1);

                    starIcon.GetComponent<Image>().color = canvas.looseColor;
                    starObjects.Add(starIcon);
                }

                canvas.resolutionTitle.text = "Loser";
                canvas.resolutionMessage.text = "Too bad, yound mage !";
                sceneController.sceneToLoad = "Scenes/RoadMap";

                canvas.nextOrRetryImage.sprite = canvas.retrySprite;
                canvas.nextOrRetryButton.GetComponent<Button>().onClick.AddListener(sceneController.execute);
            }
        }
    }

    public bool IsGameOver()
    {
        return !isCheckpointActive;
    }

    public int GetPlayerHealth()
    {
        return playerHealthObjects.Count;
    }

    /// <summary>
    /// Draws random indices until one not in answerIndexList appears and records it; if every index
    /// is already used, it returns 0 without drawing.
    /// </summary>
    private int GetRandomAnswerIndex(QuestionData questionData)
    {
        int random = 0;

        if (answerIndexList.Count < questionData.answers.Length)
        {
            do
            {
                random = UnityEngine.Random.Range(0, questionData.answers.Length);
            } while (answerIndexList.Contains(random));

            answerIndexList.Add(random);
        }

        return random;
    }
}
