/*
 * Keeps the shared application data alive across scene loads and returns the chapter at the
 * current chapter index.
 */
using UnityEngine;

public class DataController : MonoBehaviour
{
    [Space]
    public BasedData applicationData;
    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    private void Update()
    {
        
    }

    public ChapterData GetCurrentChapter()
    {
        return applicationData.allChaptersData[applicationData.currentChapterIndex];
    }
}
