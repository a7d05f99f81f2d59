/*
 * Enters Storyline the way the game does, once from Main_Menu and once from RoadMap, through
 * StoryScene. Each test steps frames and sends clicks or Escape. It then checks the typed text,
 * which panels and dialogs are active, and the scene, chapter index and storyline type that
 * follow.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StoryTests
{
    public class FromMainMenu : World
    {
        public FromMainMenu() : base("Main_Menu") { }

        [Fact]
        public void IntroductionIsTypedShownWholeOnClickAndLeadsToTheChapterList()
        {
            // An empty type plays the introduction: "Hi" from the player, then "Who are you?" from
            // the enemy.
            StoryScene story = new StoryScene("");
            Frames(2);
            // Two frames show one character, so a click while typing shows the whole line, and a
            // click on a finished line starts the next.
            Assert.Equal("H", story.displayText.text);
            Assert.True(story.dialog.playerDialog.activeSelf && !story.dialog.playerPanel.activeSelf);
            Input.PressMouseButton(0);
            Frames(1);
            Assert.Equal("Hi", story.displayText.text);
            Input.PressMouseButton(0);
            Frames(3);
            Assert.Equal("Wh", story.displayText.text);
            Assert.True(story.dialog.enemyDialog.activeSelf && !story.dialog.playerDialog.activeSelf);
            Input.PressMouseButton(0);
            Frames(1);
            Assert.Equal("Who are you?", story.displayText.text);
            Input.PressMouseButton(0);
            Frames(1);
            Assert.Equal("Chapter", SceneManager.GetActiveScene().name);
        }
    }

    public class FromRoadMap : World
    {
        public FromRoadMap() : base("RoadMap") { }

        [Fact]
        public void EscapeSkipsTheChapterEndToTheNextChapter()
        {
            // The type "End" from RoadMap; three frames show two characters with both panels
            // active.
            StoryScene story = new StoryScene("End");
            Frames(3);
            Assert.Equal("Th", story.displayText.text);
            Assert.True(story.dialog.playerPanel.activeSelf && story.dialog.enemyPanel.activeSelf);
            // Escape is expected to skip to Chapter, move to chapter index 1 and clear the
            // storyline type.
            Input.PressKey(KeyCode.Escape);
            Frames(1);
            Assert.Equal("Chapter", SceneManager.GetActiveScene().name);
            Assert.Equal(1, story.dataController.applicationData.currentChapterIndex);
            Assert.Equal("", story.sceneController.storylineType);
        }
    }
}
