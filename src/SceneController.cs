/*
 * Loads the scene named in sceneToLoad after recording the scene being left as the only history
 * entry, and survives scene loads, so sceneToLoad, storylineType and the history persist between
 * scenes. GetSceneHistory hands out the list itself, so callers see later changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneController : MonoBehaviour {
    public string storylineType;
    public string sceneToLoad;
    private List<string> sceneHistory = new List<string>();
    // Use this for initialization
    void Start() {
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update() {

    }

    public void execute() {
        sceneHistory.Clear();
        sceneHistory.Add(SceneManager.GetActiveScene().name);
        SceneManager.LoadScene(sceneToLoad);
    }
    public void LoadMenu()
    {
        sceneToLoad = "Scenes/Main_Menu";
        execute();
    }

    public List<string> GetSceneHistory()
    {
        return sceneHistory;
    }

    public void ClearAndSetNewSceneHistory()
    {
        sceneHistory.Clear();
        sceneHistory.Add(SceneManager.GetActiveScene().name);
    }
}
