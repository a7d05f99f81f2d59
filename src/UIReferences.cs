/*
 * Groups the battle, chapter and achievement text fields so that one inspector field carries all
 * three.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct UIReferences
{
    [Space]
    public Text battleText;
    [Space]
    public Text chapterText;
    [Space]
    public Text achievementText;
}
