/*
 * Shows a label and, on click, loads the scene listed at its index in MenuController's navigation
 * list; a "Quit" entry closes the application instead.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class MenuButton: MonoBehaviour
{
    [Space]
    public SceneController sceneController;
    [Space]
    public TextMeshProUGUI menuText;
    [Space]
    public int menuSceneNavigationIndex;
    List<string> menuButtonScene = new List<string>();
    [Space]
    private MenuController menuController;


    private void Start()
    {
        menuController = FindObjectOfType<MenuController>();
        // The list is shared by reference with MenuController, so the index given in Setup must be
        // valid in it when the button is clicked.
        menuButtonScene = menuController.menuSceneNavigation;
    }
    private void Update()
    {
        
    }
    public void Setup(string text, int index)
    {
        menuText.text = text;
        menuSceneNavigationIndex = index; 
    }
    public void HandleClick()
    {
        sceneController.sceneToLoad = menuButtonScene[menuSceneNavigationIndex];
        if (sceneController.sceneToLoad == "Quit")
        {
            Application.Quit();
        } else
        {
            sceneController.execute();
        }
    }
}
