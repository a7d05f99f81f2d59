// Builds the Battle scene as Unity would load it: its objects, with the fields the scripts read
// set as the scene's inspector holds them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the objects the console driver reads or clicks after construction. The constructor builds
/// and wires everything. Any object it makes that is not kept in a field is reached only through
/// the fields of the scripts it fills.
/// </summary>
public class BattleScene
{
    public MoveController moveController;
    public BattleController battleController;
    public StartTheBattle startTheBattle;
    public Image background;
    public Text questionText;
    public Transform answerHolder;
    public Transform playerHearts;
    public Transform enemyHearts;
    public Transform starHolder;
    public GameObject resolution;
    public Text resolutionTitle;
    public Text resolutionMessage;
    public Button nextOrRetry;

    /// <summary>
    /// Creates a named object, parents it when a parent is given, and adds a T. On an active object
    /// the T's Awake runs inside AddComponent, so every script made here wakes before the
    /// constructor sets its fields. Only Start, run in a later frame, sees them filled.
    /// </summary>
    public static T Make<T>(string name, Transform parent = null) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The right answer is always the first of the three and the only one with isCorrect set; the
    /// two wrong ones keep the default.
    /// </summary>
    static QuestionData Question(string text, string right, string wrong1, string wrong2)
    {
        return new QuestionData
        {
            questionText = text,
            answers = new[]
            {
                new AnswerData { answerText = right, isCorrect = true },
                new AnswerData { answerText = wrong1 },
                new AnswerData { answerText = wrong2 },
            },
        };
    }

    /// <summary>
    /// The prefab is switched off before the pool gets it, so frames neither start nor update it
    /// and FindObjectOfType passes it over. The stub's Instantiate gives copies the original's
    /// active flag, so copies start off too.
    /// </summary>
    static SimpleObjectPool Pool(string name, GameObject prefab)
    {
        prefab.SetActive(false);
        SimpleObjectPool pool = Make<SimpleObjectPool>(name);
        pool.prefab = prefab;
        return pool;
    }

    public BattleScene()
    {
        CheckpointData checkpoint = new CheckpointData
        {
            name = "Forest gate",
            backgroundImage = new Sprite { name = "forest" },
            questions = new[]
            {
                Question("Which spell element beats fire?", "Water", "Wind", "Earth"),
                Question("How many sides has a hexagon?", "6", "5", "8"),
                Question("What is 7 x 8?", "56", "54", "64"),
            },
        };
        // applicationData is assigned after DataController's Awake has run. The introduction
        // storyline is an empty array rather than null, and the one chapter holds the one
        // checkpoint built above.
        DataController dataController = Make<DataController>("DataController");
        dataController.applicationData = new BasedData
        {
            introductionStoryline = new StorylineData[0],
            allChaptersData = new[] { new ChapterData { name = "The forest", allCheckpointsData = new[] { checkpoint } } },
        };
        SceneController sceneController = Make<SceneController>("SceneController");
        moveController = Make<MoveController>("MoveController");
        moveController.speed = 2.5f;
        HistoryController historyController = Make<HistoryController>("HistoryController");
        historyController.dataController = dataController;
        historyController.historyData = new HistoryData();
        historyController.uIReferences = new UIReferences
        {
            battleText = Make<Text>("BattleText"),
            chapterText = Make<Text>("ChapterText"),
            achievementText = Make<Text>("AchievementText"),
        };

        // Canvas is created with new rather than Make, so it is attached to no object; it only
        // carries the references set on it below.
        Canvas canvas = new Canvas { mainCanvas = new GameObject("MainCanvas") };
        startTheBattle = Make<StartTheBattle>("StartTheBattle", canvas.mainCanvas.transform);
        startTheBattle.fadePanel = Make<Image>("FadePanel", canvas.mainCanvas.transform);
        startTheBattle.panels = new Image[4];
        for (int i = 0; i < 4; i++)
            startTheBattle.panels[i] = Make<Image>("Panel" + i, canvas.mainCanvas.transform);
        startTheBattle.bothMonsters = Make<Image>("BothMonsters", canvas.mainCanvas.transform);
        // The two health bars are made at the root, not under the main canvas like the other
        // images here.
        startTheBattle.monsterHealthBars = new[] { Make<Image>("HealthBar0"), Make<Image>("HealthBar1") };
        startTheBattle.battleVictorText = Make<Image>("BattleVictorText", canvas.mainCanvas.transform);
        // These start hidden; at the end the driver reports whether the victory text was switched
        // on.
        startTheBattle.bothMonsters.gameObject.SetActive(false);
        startTheBattle.battleVictorText.gameObject.SetActive(false);
        foreach (Image bar in startTheBattle.monsterHealthBars)
            bar.gameObject.SetActive(false);

        background = Make<Image>("Background", canvas.mainCanvas.transform);
        questionText = Make<Text>("Question", canvas.mainCanvas.transform);
        // The answer holder and both heart holders are bare root objects; the driver counts their
        // children to find the answers and the hearts left.
        answerHolder = new GameObject("AnswerHolder").transform;
        playerHearts = new GameObject("PlayerHearts").transform;
        enemyHearts = new GameObject("EnemyHearts").transform;

        // Each chained assignment stores one object in both the Canvas and this scene's field, so
        // the driver reads the same objects the battle code writes.
        canvas.resolutionCanvas = resolution = new GameObject("ResolutionCanvas");
        canvas.resolutionTitle = resolutionTitle = Make<Text>("ResolutionTitle", resolution.transform);
        canvas.resolutionMessage = resolutionMessage = Make<Text>("ResolutionMessage", resolution.transform);
        // These texts are preset; the driver prints whatever they hold once the resolution is
        // shown.
        resolutionTitle.text = "Victory";
        resolutionMessage.text = "Well done, young mage!";
        nextOrRetry = Make<Button>("NextOrRetry", resolution.transform);
        canvas.nextOrRetryButton = nextOrRetry.gameObject;
        canvas.nextOrRetryImage = nextOrRetry.gameObject.AddComponent<Image>();
        canvas.nextSprite = new Sprite { name = "next" };
        canvas.retrySprite = new Sprite { name = "retry" };
        // starHolder is made at the root and then parented under the resolution canvas, so it is
        // hidden along with it.
        canvas.starHolder = starHolder = new GameObject("StarHolder").transform;
        starHolder.SetParent(resolution.transform);
        // The driver counts a star as a victory when its image colour equals this value, and as a
        // loss otherwise.
        canvas.victoryColor = new Color(1, 0.85f, 0, 1);
        canvas.looseColor = Color.gray;
        // Hidden last, after its children are in place; the driver keeps running frames until this
        // becomes active.
        resolution.SetActive(false);

        AnswerButton answerPrefab = Make<AnswerButton>("AnswerButton");
        answerPrefab.answerText = answerPrefab.gameObject.AddComponent<Text>();
        // The prefab's Button calls HandleClick on the prefab's own AnswerButton. The stub's
        // Instantiate rebinds that listener to each copy's AnswerButton, so the driver's Invoke on
        // a copy reaches that copy.
        answerPrefab.gameObject.AddComponent<Button>().onClick.AddListener(answerPrefab.HandleClick);
        Image starPrefab = Make<Image>("Star");

        battleController = Make<BattleController>("BattleController");
        // The controller wakes enabled and is then switched off, so frames run neither its Start
        // nor its Update until some other script sets enabled.
        battleController.enabled = false;
        battleController.dataController = dataController;
        battleController.sceneController = sceneController;
        battleController.moveController = moveController;
        battleController.objectPool = new ObjectPool
        {
            answerButtonObjectPool = Pool("AnswerButtonPool", answerPrefab.gameObject),
            healthObjectPool = Pool("HealthPool", new GameObject("Heart")),
            starObjectPool = Pool("StarPool", starPrefab.gameObject),
        };
        battleController.questionAndAnswer = new QuestionAndAnswer { backgroundPanel = background, questionTextField = questionText, answerHolder = answerHolder };
        battleController.player = new Player { healthHolder = playerHearts };
        battleController.enemy = new Enemy { healthHolder = enemyHearts };
        battleController.canvas = canvas;

        // GameManager is made last, once the three objects it is given exist; like the others, its
        // fields are set after its Awake.
        GameManager gameManager = Make<GameManager>("GameManager");
        gameManager.dataController = dataController;
        gameManager.historyController = historyController;
        gameManager.battleController = battleController;
    }
}
