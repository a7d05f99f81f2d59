/*
 * Sets a chapter button's label, image and index, then styles the button by comparing that index
 * with the current chapter index held in DataController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterButton : MonoBehaviour
{
    [Space]
    public DataController dataController;
    [Space]
    public Color completedColor;
    [Space]
    public Color disableColor;
    [Space]
    public GameObject completeMark;
    [Space]
    public GameObject lockedMark;
    [Space]
    public Image imageField;
    [Space]
    public Text textField;
    [Space]
    public int chapterIndex;
    
    private void Start()
    {
        
    }
    private void Update()
    {
        
    }
    public void Setup(string text, Sprite image, int index)
    {
        textField.text = text;
        imageField.sprite = image;
        chapterIndex = index;

        // With a current index of 2, chapters 0 and 1 get the complete mark, chapter 2 gets the
        // completed color, and chapters 3 onward get the disabled color plus the lock mark.
        if (dataController.applicationData.currentChapterIndex > chapterIndex)
        {
            completeMark.SetActive(true);
        } else if(dataController.applicationData.currentChapterIndex == chapterIndex)
        {
            imageField.color = completedColor;
        } else
        {
            imageField.color = disableColor;
            lockedMark.SetActive(true);
        }
        
    }
}
