/*
 * Groups, for the inspector, the main and resolution canvas objects, the result texts, the
 * next-or-retry button with its two sprites, a star holder and two colours. In global-namespace
 * code, the name Canvas means this struct rather than UnityEngine.Canvas, because declared types
 * take precedence over those imported by using.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct Canvas
{
    [Space]
    public GameObject mainCanvas;
    [Space]
    public GameObject resolutionCanvas;
    [Space]
    public Text resolutionTitle;
    [Space]
    public Text resolutionMessage;
    [Space]
    public GameObject nextOrRetryButton;
    [Space]
    public Image nextOrRetryImage;
    [Space]
    public Sprite nextSprite;
    [Space]
    public Sprite retrySprite;
    [Space]
    public Transform starHolder;
    [Space]
    public Color victoryColor;
    [Space]
    public Color looseColor;
}
