/*
 * Plays a battle's opening. It dims the screen, slides panels in from off-screen one per frame,
 * shows the monsters and their health bars, then starts the battle on the scene's GameManager. The
 * coroutine then waits until that manager reports game over, and shows the victory banner only if
 * the player still has health.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartTheBattle : MonoBehaviour
{
    public Image fadePanel;
    public Image[] panels;
    public Image bothMonsters;
    public Image[] monsterHealthBars;
    public Image battleVictorText;

    public float delayBetweenPanels = 0.2f;
    public float moveDistance = 1000f; // How far off the panel starts
    public float moveDuration = 0.5f;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PanelReveal());   
    }

    IEnumerator PanelReveal()
    {
        Color startingColor = Color.black;
        
        startingColor.a = .5f;
        LeanTween.color(fadePanel.rectTransform, startingColor, 0.5f).setEaseOutCubic();

        // The panels start moving 0.35 seconds in, while the 0.5-second fade is still running.
        yield return new WaitForSeconds(.35f);

        // Integer Random.Range excludes the upper bound, so this is 0 or 1, a coin flip decided
        // once for the whole reveal.
        int randomMonster = Random.Range(0, 2);
        for (int i = 0; i < panels.Length; i++)
        {
            RectTransform rt = panels[i].rectTransform;
            Vector2 originalPos = rt.anchoredPosition;

            // Panels at index 4 and above keep this zero offset, so they tween in place.
            Vector2 offset = Vector2.zero;

            // Left and right panels (index 0 and 2)
            if (i == 0 || i == 2)
            {
                float horizDir = (i == 0) ? -1f : 1f;
                // With moveDistance 1000, panel 0 starts 1000 units left of its spot and panel 2
                // starts 1000 units right of it.
                offset = new Vector2(horizDir * moveDistance, 0);
            }
            // Top and bottom panels (index 1 and 3)
            else if (i == 1 || i == 3)
            {
                float vertDir = (i == 1) ? 1f : -1f;
                // Panel 1 comes down from above and panel 3 comes up from below.
                offset = new Vector2(0, vertDir * moveDistance);
            }

            // Set to offscreen position before animating
            rt.anchoredPosition = originalPos + offset;

            // Animate into original position
            LeanTween.move(rt, originalPos, moveDuration).setEaseOutBack();

            if(i == 1 || i == 3)
            {
                if (randomMonster == 0)
                {
                    Vector2 scale;

                    // A negative x scale mirrors the monster image horizontally. The same value is
                    // applied at both panel 1 and panel 3.
                    scale.x = -1;
                    scale.y = 1;

                    bothMonsters.rectTransform.localScale = scale;
                }

                    bothMonsters.gameObject.SetActive(true);
                // Panel 1 shows the first health bar and panel 3 the second, so panels needs at
                // least four entries for both bars to appear.
                if(i == 1)
                    monsterHealthBars[0].gameObject.SetActive(true);
                else
                    monsterHealthBars[1].gameObject.SetActive(true);
            }

            // Waiting one frame per panel staggers the slide-ins by a frame each.
            yield return null;
        }

        GameManager gm = FindObjectOfType<GameManager>();
        if(gm != null)
        {
            gm.StartBattle();
        }

        yield return new WaitUntil(() => gm.IsGameOver() == true);

        // This runs only after IsGameOver returns true, so a player health above 0 means the
        // player survived.
        if (gm.GetPlayerHealth() > 0)
            battleVictorText.gameObject.SetActive(true);
    }
}
