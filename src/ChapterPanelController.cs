/*
 * Sets a chapter-select panel's look from saved progress in PlayerPrefs. ResetChapter, run from
 * Start, takes one of three paths. A completed panel only loads the saved chapter index and shows
 * its text. A playable panel gets the completed sprite in white, hides the thunder image and
 * starts a looping pulse. A locked panel gets the locked sprite in gray with a faint thunder
 * overlay.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChapterPanelController : MonoBehaviour
{
    [Header("Image to Control")]
    public Image targetImage; // Unified target image (assigned from either source)

    [Header("Source Image - Completed")]
    public Image completedSource; // Assign if using completed sprite

    [Header("Source Image - Locked")]
    public Image lockedSource;    // Assign if using locked sprite

    [Header("Optional - Thunder Image")]
    public Image thunderImage;    // Assign only if needed for locked state

    [Header("UI Text to Control")]
    public TextMeshProUGUI willDialoguetext;

    [Header("Pulse Settings")]
    public float pulseScale = 1.2f;
    public float pulseDuration = 0.75f;

    [Header("Chapter Data")]
    public int chapterNumber;
    public bool chapterCompleted;
    public string dialogue = "Welcome to Chapter 1! Where the journey begins!";
    public bool pulse = false;

    private void Start()
    {
        ResetChapter();
    }

    public void ResetChapter()
    {
        // Returns before any sprite or colour change, so a completed panel keeps the look the
        // scene gave it. Its chapterNumber is overwritten by the saved ChapterIndex, which is 0
        // when the key is missing.
        if(chapterCompleted)
        {
            chapterNumber = PlayerPrefs.GetInt("ChapterIndex");
            willDialoguetext.text = dialogue;
            return;
        }

        bool lastChapterComplete = true;

        if (chapterNumber != 0) // This placeholder chapter is always completed. Chapter 1 is stored at 0, not 1.
            lastChapterComplete = PlayerPrefs.GetInt("chapter" + (chapterNumber) + "IsComplete", 0) == 1;

        if (lastChapterComplete)
        {
            LeanTween.detach();

            Color color = Color.white;
            color.a = 1f;

            if(targetImage != null)
            {
                targetImage.sprite = completedSource.sprite;
                targetImage.color = color;
            }
            else
                Debug.LogError("No TargetImage assigned");


            if (thunderImage != null)
                thunderImage.color = Color.clear;
            else
                Debug.Log("No thunderImageAssigned");

            // This line is only reached with chapterCompleted false, so every unlocked, unfinished
            // panel pulses.
            if (!chapterCompleted)
                Pulse();
        }
        else
        {
            LeanTween.detach();
            
            Color color = Color.gray;
            color.a = 1f;

            if (targetImage != null)
            {
                targetImage.sprite = lockedSource.sprite;
                targetImage.color = color;
                Debug.Log(targetImage.color);
            }

            // The thunder overlay reuses the same gray at quarter opacity.
            color.a = .25f;

            if (thunderImage != null)
                thunderImage.color = color;
        }

        // Display message
        willDialoguetext.text = dialogue;


    }

    public void Pulse()
    {
        if (targetImage != null)
        {
            RectTransform rect = targetImage.rectTransform;

            // Each tween leg takes half of pulseDuration. With the defaults, the image grows to
            // 1.2 times its size over 0.375 seconds and shrinks back over 0.375 seconds, giving
            // one beat every 0.75 seconds, repeating.
            LeanTween.scale(rect, Vector3.one * pulseScale, pulseDuration / 2f)
                     .setEaseInOutSine()
                     .setLoopPingPong()
                     .setOnComplete(() =>
                     {
                        // Puts the image back at its normal scale when the tween ends.
                        rect.localScale = Vector3.one;
                     });
        }
        else
        {
            Debug.LogWarning("targetImage is not assigned.");
        }
    }

}
