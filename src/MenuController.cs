/*
 * Fills the menu holder with one pooled button per entry in menuText, at double scale. Each button
 * gets its label and its index, which MenuButton later uses to pick a scene from
 * menuSceneNavigation.
 */
using System.Collections.Generic;
using UnityEngine;
using Firebase.Database;

public class MenuController : MonoBehaviour
{
    [Space]
    public SceneController sceneController;
    [Space]
    public Transform menuHolder;
    [Space]
    public SimpleObjectPool menuPoolObject;
    [Space]
    public List<string> menuText = new List<string>();
    [Space]
    public List<string> menuSceneNavigation = new List<string>();


    List<GameObject> menuObjects = new List<GameObject>();

    private DatabaseReference reference;
    private void Start()
    {
        execute();
    }

    private void Update()
    {
        
    }

    public void execute()
    {
        for (int i = 0; i < menuText.Count; i++)
        {
            GameObject menuButton = menuPoolObject.GetObject();
            menuButton.transform.SetParent(menuHolder);
            menuButton.transform.localScale = new Vector3(2, 2, 2);

            // The two lists are matched by position, so menuSceneNavigation needs an entry for
            // every menuText index.
            menuButton.GetComponent<MenuButton>().Setup(menuText[i], i);

            menuObjects.Add(menuButton);
        }
    }
}
