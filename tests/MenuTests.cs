/*
 * Exercises the main menu: buttons cloned from a pooled template and their scene targets, the
 * login form's focus, checks and password hashing, and a sound that should play once. Each test
 * wires its components by hand and lets frames run. Then it drives clicks and key presses.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
    public MenuTests() : base("Main_Menu") { }

    [Fact]
    public void MenuButtonsAreBuiltAndLoadTheirScenesOrQuit()
    {
        SceneController sceneController = BattleScene.Make<SceneController>("SceneController");
        MenuButton prefab = BattleScene.Make<MenuButton>("MenuButton");
        prefab.sceneController = sceneController;
        prefab.menuText = prefab.gameObject.AddComponent<TextMeshProUGUI>();
        // The template is disabled before the pool clones it; menu texts and scene targets are
        // paired by their position in the two lists.
        prefab.gameObject.SetActive(false);
        MenuController menu = BattleScene.Make<MenuController>("MenuController");
        menu.menuHolder = new GameObject("MenuHolder").transform;
        menu.menuPoolObject = BattleScene.Make<SimpleObjectPool>("MenuPool");
        menu.menuPoolObject.prefab = prefab.gameObject;
        menu.menuText.AddRange(new[] { "Play", "History", "Quit" });
        menu.menuSceneNavigation.AddRange(new[] { "Scenes/Storyline", "Scenes/History", "Quit" });
        Frames(2);

        Assert.Equal(3, menu.menuHolder.childCount);
        MenuButton history = menu.menuHolder.GetChild(1).GetComponent<MenuButton>();
        Assert.Equal("History", history.menuText.text);
        // Each built button is expected at scale 2 on every axis.
        Assert.Equal(new Vector3(2, 2, 2), history.transform.localScale);
        // The "Quit" target asks the application to quit and loads nothing, so the active scene
        // stays Main_Menu.
        menu.menuHolder.GetChild(2).GetComponent<MenuButton>().HandleClick();
        Frames(1);
        Assert.True(Application.quitRequested);
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        // "Scenes/History" makes the active scene "History", the last part of the path.
        history.HandleClick();
        Frames(1);
        Assert.Equal("History", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoginFormChecksTheInputAndKeepsThePasswordHash()
    {
        SettingController setting = BattleScene.Make<SettingController>("SettingController");
        InputField username = BattleScene.Make<InputField>("Username");
        InputField password = BattleScene.Make<InputField>("Password");
        setting.usernameField = username.gameObject;
        setting.passwordField = password.gameObject;
        setting.loginButton = BattleScene.Make<Button>("Login").gameObject;
        setting.notificationCanvasObject = new GameObject("Notification");
        setting.notificationCanvas = new NotificationCanvas
        {
            notificationText = BattleScene.Make<Text>("Message", setting.notificationCanvasObject.transform),
            confirmButton = BattleScene.Make<Button>("Confirm", setting.notificationCanvasObject.transform).gameObject,
        };
        setting.notificationCanvasObject.SetActive(false);
        Frames(1);

        username.text = "mage";
        username.Select();
        Input.PressKey(KeyCode.Tab);
        Frames(1);
        Assert.True(password.isFocused);
        // Return submits the form; with the password still empty it reports invalid input and
        // shows the notification, which the confirm button then hides.
        Input.PressKey(KeyCode.Return);
        Frames(1);
        Assert.Equal("Invalid or empty input!", setting.notificationCanvas.notificationText.text);
        Assert.True(setting.notificationCanvasObject.activeSelf);
        setting.notificationCanvas.confirmButton.GetComponent<Button>().onClick.Invoke();
        Assert.False(setting.notificationCanvasObject.activeSelf);

        // A four-character password is rejected, while the five-character "abcde" below is
        // accepted.
        password.text = "abcd";
        Frames(1);
        setting.loginButton.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("Password must be greater than 5 characters!", setting.notificationCanvas.notificationText.text);
        Assert.True(setting.notificationCanvasObject.activeSelf);

        password.text = "abcde";
        Frames(1);
        setting.loginButton.GetComponent<Button>().onClick.Invoke();
        // The private _hashPassword field is read by reflection and must hold the upper-case hex
        // SHA-512 of the password's UTF-8 bytes.
        string kept = (string)typeof(SettingController).GetField("_hashPassword", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(setting);
        Assert.Equal(Convert.ToHexString(SHA512.HashData(Encoding.UTF8.GetBytes("abcde"))), kept);
        Assert.Equal("mage", setting.GetUsername);
    }

    [Fact]
    public void SoundPlaysItsClipOnceAtItsVolume()
    {
        SoundController sound = BattleScene.Make<SoundController>("SoundController");
        sound.source = sound.gameObject.AddComponent<AudioSource>();
        sound.clip = new AudioClip { name = "theme" };
        sound.volume = 0.5f;
        // Console output over three frames must hold exactly one line, so the clip plays once and
        // not every frame.
        string played = Output(() => Frames(3));
        Assert.Equal("Sound: theme at volume 0.5" + Environment.NewLine, played);
    }
}
