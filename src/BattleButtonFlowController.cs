/*
 * Slides menu buttons between their placed positions and off-screen points with LeanTween. Start
 * records every button's anchored position, moves the ones not starting visible to a cardinal
 * point hiddenDistance from the anchor, then after 0.9 seconds tweens the starting set to their
 * recorded spots. ShowNewButtons later swaps the visible set, sending dropped buttons to a random
 * point on a circle and bringing listed ones back. It relies on the positions Start recorded, so a
 * button is only brought back once Start has stored it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BattleButtonFlowController : MonoBehaviour
{
    [Header("Assign your buttons here")]
    public RectTransform[] buttons;

    [Header("Assign buttons to start visible here")]
    public List<RectTransform> startingVisibleButtons;

    [Header("Tween Settings")]
    public float tweenDuration = 0.3f;
    public float hiddenDistance = 400f;

    /// <summary>
    /// Filled once in Start and never changed afterwards. It is the only record of where a button
    /// returns to, so a button missing from buttons is never shown by either method.
    /// </summary>
    private Dictionary<RectTransform, Vector2> originalPositions = new();

    private IEnumerator Start()
    {
        // Store original positions and move hidden buttons off in a random direction
        foreach (RectTransform button in buttons)
        {
            originalPositions[button] = button.anchoredPosition;

            // List.Contains compares references, so only the exact RectTransforms listed in
            // startingVisibleButtons stay in place.
            if (!startingVisibleButtons.Contains(button))
            {
                // Assign a random direction (only left, right, up, down)
                Vector2 direction = GetRandomDirection();
                Vector2 hiddenPosition = GetHiddenPositionInDirection(direction);
                // The hidden point is absolute, not an offset from the button's own spot. With
                // hiddenDistance 400 and the left direction, every such button goes to (-400, 0).
                button.anchoredPosition = hiddenPosition;
            }
        }

        // Delay before sliding
        yield return new WaitForSeconds(0.9f);

        // Slide in the visible buttons
        foreach (RectTransform button in startingVisibleButtons)
        {
            // A starting-visible entry that is not also in buttons has no recorded position, so it
            // is skipped.
            if (originalPositions.TryGetValue(button, out Vector2 targetPos))
            {
                LeanTween.move(button, targetPos, tweenDuration)
                         .setEaseOutCubic();
            }
        }
    }

    /// <summary>
    /// Picks a point on a circle of radius hiddenDistance around the anchor. For example, an angle
    /// of 90 degrees gives (0, 400).
    /// </summary>
    Vector2 GetRandomHiddenPosition()
    {
        // Generate a random angle between 0 and 360 degrees
        float angle = Random.Range(0f, 360f);

        // Convert angle to radians
        float angleInRadians = angle * Mathf.Deg2Rad;

        // Calculate the direction using sine and cosine
        Vector2 direction = new Vector2(Mathf.Cos(angleInRadians), Mathf.Sin(angleInRadians));

        // Return the position scaled by the hiddenDistance
        return direction.normalized * hiddenDistance;
    }


    // Call this when you want to show new buttons
    public void ShowNewButtons(List<RectTransform> newButtons)
    {
        // Hide old visible buttons
        foreach (RectTransform button in startingVisibleButtons)
        {
            // Buttons that stay visible are not hidden here. They are re-tweened to their recorded
            // position below.
            if (!newButtons.Contains(button))
            {
                LeanTween.moveAnchored(button, GetRandomHiddenPosition(), tweenDuration).setEaseInCubic();
            }
        }

        // Show new buttons
        newButtons.ForEach(button => {
            // Buttons that Start never recorded are left where they are.
            if (originalPositions.TryGetValue(button, out Vector2 targetPos))
                LeanTween.moveAnchored(button, targetPos, tweenDuration).setEaseOutCubic();
        });

        // Update visible list
        startingVisibleButtons = new List<RectTransform>(newButtons);
    }



    // Directions based on cardinal points (up, down, left, right)
    private List<Vector2> directions = new List<Vector2> {
    Vector2.up,     // Up
    Vector2.down,   // Down
    Vector2.left,   // Left
    Vector2.right   // Right
};

    // Set a random direction for the button
    Vector2 GetRandomDirection()
    {
        // The integer overload of Random.Range excludes its upper bound, so the index runs from 0
        // to 3 and each cardinal direction is equally likely.
        return directions[Random.Range(0, directions.Count)];
    }

    // Set position for the button based on the direction (up, down, left, right)
    Vector2 GetHiddenPositionInDirection(Vector2 direction)
    {
        return direction * hiddenDistance;
    }



}
