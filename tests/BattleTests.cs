/*
 * Drives the Battle scene through its opening animation, a win, a loss and the answer-button slide
 * controller. The tests read the live answer and star objects from the scene's holders. They
 * answer by clicking the first button whose data has the wanted correctness. Then they check
 * hearts, questions, stars, resolution texts, the next scene and the stored battleRecord.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BattleTests : World
{
    readonly BattleScene scene;

    public BattleTests() : base("Battle")
    {
        scene = new BattleScene();
    }

    List<AnswerButton> Answers()
    {
        List<AnswerButton> answers = new List<AnswerButton>();
        for (int i = 0; i < scene.answerHolder.childCount; i++)
            answers.Add(scene.answerHolder.GetChild(i).GetComponent<AnswerButton>());
        return answers;
    }

    /// <summary>
    /// One frame passes before each click; List.Find returns null when no answer matches, and the
    /// click then throws.
    /// </summary>
    void Click(bool correct)
    {
        Frames(1);
        Answers().Find(answer => answer.answerData.isCorrect == correct).GetComponent<Button>().onClick.Invoke();
    }

    List<Color> Stars()
    {
        List<Color> colors = new List<Color>();
        for (int i = 0; i < scene.starHolder.childCount; i++)
            colors.Add(scene.starHolder.GetChild(i).GetComponent<Image>().color);
        return colors;
    }

    [Fact]
    public void OpeningFadesSlidesInAndStartsTheBattle()
    {
        StartTheBattle opening = scene.startTheBattle;
        Image[] panels = opening.panels;
        // After five frames the first panel should sit left of centre while the controller is
        // still off. On each following frame the next panel should be seen coming from the top,
        // then the right, then the bottom.
        Frames(5);
        Assert.True(panels[0].rectTransform.anchoredPosition.x < 0 && panels[0].rectTransform.anchoredPosition.y == 0);
        Assert.False(scene.battleController.enabled);
        Frames(1);
        Assert.True(panels[1].rectTransform.anchoredPosition.y > 0 && panels[1].rectTransform.anchoredPosition.x == 0);
        Frames(1);
        Assert.True(panels[2].rectTransform.anchoredPosition.x > 0);
        Frames(1);
        Assert.True(panels[3].rectTransform.anchoredPosition.y < 0);
        Frames(10);
        foreach (Image panel in panels)
            Assert.Equal(Vector2.zero, panel.rectTransform.anchoredPosition);
        Assert.Equal(0.5f, opening.fadePanel.color.a, 3);
        Assert.Equal(0f, opening.fadePanel.color.r, 3);
        Assert.True(opening.bothMonsters.gameObject.activeSelf);
        Assert.True(opening.monsterHealthBars[0].gameObject.activeSelf && opening.monsterHealthBars[1].gameObject.activeSelf);
        Assert.True(scene.battleController.enabled);
        Assert.Equal(3, Answers().Count);
        Assert.False(opening.battleVictorText.gameObject.activeSelf);

        // Three right answers take the enemy's three hearts, which shows the victor text on the
        // next frame and counts one win.
        for (int i = 0; i < 3; i++) Click(true);
        Frames(1);
        Assert.True(opening.battleVictorText.gameObject.activeSelf);
        WaitFor(() => Stored("battleRecord").Equals(1L));
    }

    [Fact]
    public void WinningShowsVictoryStarsAndCountsTheBattle()
    {
        // The history is emptied first, so the single win must leave battleRecord at exactly 1.
        History.SetValueAsync(null);
        Frames(10);
        Assert.Equal("forest", scene.background.sprite.name);
        Assert.Equal(3, scene.playerHearts.childCount);
        Assert.Equal(3, scene.enemyHearts.childCount);
        Assert.Equal("Which spell element beats fire?", scene.questionText.text);
        Assert.Equal(3, new HashSet<string>(Answers().ConvertAll(answer => answer.answerText.text)).Count);

        // A wrong answer costs a player heart (3 to 2) but keeps the question and its three
        // answers. A right answer costs an enemy heart and moves on, and two more right answers
        // win at 0 enemy hearts.
        Click(false);
        Assert.Equal(2, scene.playerHearts.childCount);
        Assert.Equal("Which spell element beats fire?", scene.questionText.text);
        Assert.Equal(3, Answers().Count);
        Click(true);
        Assert.Equal(2, scene.enemyHearts.childCount);
        Assert.Equal("How many sides has a hexagon?", scene.questionText.text);
        Click(true);
        Click(true);

        Assert.True(scene.resolution.activeSelf);
        // The expected stars are two in the victory colour and one gray, matching the two player
        // hearts left after the single mistake.
        Assert.Equal(new[] { scene.battleController.canvas.victoryColor, scene.battleController.canvas.victoryColor, Color.gray }, Stars());
        WaitFor(() => Equals(1L, Stored("battleRecord")));
        // The next button first starts the move controller; the Storyline scene is active only
        // after a frame.
        scene.nextOrRetry.onClick.Invoke();
        Assert.True(scene.moveController.isMoving);
        Frames(1);
        Assert.Equal("Storyline", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LosingShowsLossStarsAndRetriesTheRoadMap()
    {
        Frames(10);
        // Three wrong answers use up the three player hearts, so every star is gray and the button
        // shows the retry sprite. It leads back to RoadMap with no win stored.
        for (int i = 0; i < 3; i++) Click(false);

        Assert.Equal(new[] { Color.gray, Color.gray, Color.gray }, Stars());
        Assert.Equal("Loser", scene.resolutionTitle.text);
        Assert.Equal("Too bad, yound mage !", scene.resolutionMessage.text);
        Assert.Equal("retry", scene.battleController.canvas.nextOrRetryImage.sprite.name);
        scene.nextOrRetry.onClick.Invoke();
        Frames(1);
        Assert.Equal("RoadMap", SceneManager.GetActiveScene().name);
        Assert.Equal(0L, Stored("battleRecord"));
    }

    [Fact]
    public void ButtonFlowHidesButtonsAndSwapsTheVisibleSet()
    {
        BattleButtonFlowController flow = BattleScene.Make<BattleButtonFlowController>("ButtonFlow");
        RectTransform[] buttons = new RectTransform[4];
        for (int i = 0; i < 4; i++)
        {
            buttons[i] = (RectTransform)new GameObject("Button" + i).transform;
            buttons[i].anchoredPosition = new Vector2(10 * i, 5);
        }
        // The buttons start at (0,5), (10,5) and (20,5), and only the first two begin visible;
        // button 3 is never in the flow's list.
        flow.buttons = new[] { buttons[0], buttons[1], buttons[2] };
        flow.startingVisibleButtons = new List<RectTransform> { buttons[0], buttons[1] };
        Frames(1);
        // A hidden button is expected 400 units from the origin along one axis, not offset from
        // its own place.
        Vector2 hidden = buttons[2].anchoredPosition;
        Assert.Contains(hidden, new[] { new Vector2(0, 400), new Vector2(0, -400), new Vector2(-400, 0), new Vector2(400, 0) });
        Assert.Equal(new Vector2(10, 5), buttons[1].anchoredPosition);

        Frames(10);
        buttons[3].anchoredPosition = new Vector2(7, 7);
        // The new set brings button 2 back to its earlier (20,5) and keeps button 0 at (0,5).
        // Button 3, which the flow never held, stays at (7,7), and the dropped button 1 ends 400
        // from the origin.
        flow.ShowNewButtons(new List<RectTransform> { buttons[2], buttons[0], buttons[3] });
        Frames(4);
        Assert.Equal(new Vector2(20, 5), buttons[2].anchoredPosition);
        Assert.Equal(new Vector2(0, 5), buttons[0].anchoredPosition);
        Assert.Equal(new Vector2(7, 7), buttons[3].anchoredPosition);
        Vector2 dropped = buttons[1].anchoredPosition;
        Assert.Equal(400f, System.MathF.Sqrt(dropped.x * dropped.x + dropped.y * dropped.y), 2);
    }
}
