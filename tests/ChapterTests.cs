/*
 * Builds the RoadMap chapter list and the chapter panels by hand from bare components and checks
 * how each chapter is marked relative to the current one. The first test clones a disabled
 * ChapterButton template through a pool. The second lets an ending story scene save progress, then
 * checks which panels open and how their images scale over two timed frames.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChapterTests : World
{
    public ChapterTests() : base("RoadMap") { }

    [Fact]
    public void ChapterListMarksEachChapterAndRecordsTheCurrentOne()
    {
        DataController dataController = BattleScene.Make<DataController>("DataController");
        // The current chapter index is 1 of three, so chapter 0 lies before it and chapter 2 after
        // it.
        dataController.applicationData = new BasedData { currentChapterIndex = 1, allChaptersData = new ChapterData[3] };
        for (int i = 0; i < 3; i++)
            dataController.applicationData.allChaptersData[i] = new ChapterData { name = "Land " + i, image = new Sprite { name = "land" + i } };
        ChapterButton prefab = BattleScene.Make<ChapterButton>("ChapterButton");
        prefab.dataController = dataController;
        prefab.completedColor = Color.white;
        prefab.disableColor = Color.gray;
        prefab.imageField = prefab.gameObject.AddComponent<Image>();
        prefab.textField = BattleScene.Make<Text>("Label", prefab.transform);
        prefab.completeMark = new GameObject("CompleteMark");
        prefab.lockedMark = new GameObject("LockedMark");
        foreach (GameObject mark in new[] { prefab.completeMark, prefab.lockedMark })
        {
            mark.transform.SetParent(prefab.transform);
            mark.SetActive(false);
        }
        // The template is switched off after its marks are added; its own locked mark must still
        // be off after the list is built, so only the clones are marked.
        prefab.gameObject.SetActive(false);
        ChapterController chapters = BattleScene.Make<ChapterController>("ChapterController");
        chapters.dataController = dataController;
        chapters.sceneController = BattleScene.Make<SceneController>("SceneController");
        chapters.chapterHolder = new GameObject("ChapterHolder").transform;
        chapters.chapterPoolObject = BattleScene.Make<SimpleObjectPool>("ChapterPool");
        chapters.chapterPoolObject.prefab = prefab.gameObject;

        Frames(1);
        Assert.Equal(3, chapters.chapterHolder.childCount);
        ChapterButton[] buttons = new ChapterButton[3];
        for (int i = 0; i < 3; i++) buttons[i] = chapters.chapterHolder.GetChild(i).GetComponent<ChapterButton>();
        // The label numbers chapters from one, so index 1 reads "Chapter 2", with the chapter name
        // on a second line.
        Assert.Equal("Chapter 2\nLand 1", buttons[1].textField.text);
        Assert.Equal("land2", buttons[2].imageField.sprite.name);
        // The earlier chapter should show its complete mark, the current one should be white with
        // no mark, and the later one should be gray and locked.
        Assert.True(buttons[0].completeMark.activeSelf && !buttons[0].lockedMark.activeSelf);
        Assert.Equal(Color.white, buttons[1].imageField.color);
        Assert.False(buttons[1].completeMark.activeSelf || buttons[1].lockedMark.activeSelf);
        Assert.Equal(Color.gray, buttons[2].imageField.color);
        Assert.True(buttons[2].lockedMark.activeSelf && !buttons[2].completeMark.activeSelf);
        Assert.False(prefab.lockedMark.activeSelf);
        // Once the list is built, the scene to load is set and the current index 1 is stored as
        // chapterRecord.
        Assert.Equal("Scenes/Storyline", chapters.sceneController.sceneToLoad);
        WaitFor(() => Stored("chapterRecord").Equals(1L));
    }

    static ChapterPanelController Panel(int chapterNumber, bool completed)
    {
        ChapterPanelController panel = BattleScene.Make<ChapterPanelController>("ChapterPanel" + chapterNumber);
        panel.chapterNumber = chapterNumber;
        panel.chapterCompleted = completed;
        panel.targetImage = BattleScene.Make<Image>("Target", panel.transform);
        panel.completedSource = BattleScene.Make<Image>("Completed");
        panel.completedSource.sprite = new Sprite { name = "completed" };
        panel.lockedSource = BattleScene.Make<Image>("Locked");
        panel.lockedSource.sprite = new Sprite { name = "locked" };
        panel.thunderImage = BattleScene.Make<Image>("Thunder", panel.transform);
        panel.willDialoguetext = BattleScene.Make<TextMeshProUGUI>("Dialogue", panel.transform);
        return panel;
    }

    [Fact]
    public void ChapterPanelsUnlockAfterAChapterEndSavedTheProgress()
    {
        // Escape is pressed while the End story scene runs; two frames later the Chapter scene
        // should be active, and the panels built after that should read the saved progress.
        StoryScene story = new StoryScene("End");
        Input.PressKey(KeyCode.Escape);
        Frames(2);
        Assert.Equal("Chapter", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        ChapterPanelController first = Panel(0, false);
        ChapterPanelController second = Panel(1, false);
        ChapterPanelController third = Panel(2, false);
        ChapterPanelController done = Panel(5, true);
        Frames(1);

        // Chapters 0 and 1 count as open, with the completed sprite and a clear thunder image;
        // chapter 2 stays locked and gray, with a quarter-alpha gray thunder overlay.
        foreach (ChapterPanelController open in new[] { first, second })
        {
            Assert.Equal("completed", open.targetImage.sprite.name);
            Assert.Equal(Color.white, open.targetImage.color);
            Assert.Equal(Color.clear, open.thunderImage.color);
        }
        Assert.Equal("locked", third.targetImage.sprite.name);
        Assert.Equal(Color.gray, third.targetImage.color);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.25f), third.thunderImage.color);
        // The panel made as number 5 and completed is expected to report number 1 and to show its
        // own dialogue text.
        Assert.Equal(1, done.chapterNumber);
        Assert.Equal(done.dialogue, done.willDialoguetext.text);

        // After a frame given 0.275 the open panels are scaled to 1.2; after a further frame given
        // 0.375 they are back at 1, and the locked panel is at 1.
        Host.Frame(0.275f);
        Assert.Equal(1.2f, second.targetImage.rectTransform.localScale.x, 3);
        Assert.Equal(1.2f, first.targetImage.rectTransform.localScale.y, 3);
        Host.Frame(0.375f);
        Assert.Equal(1f, second.targetImage.rectTransform.localScale.x, 3);
        Assert.Equal(1f, third.targetImage.rectTransform.localScale.x, 3);
    }

}
