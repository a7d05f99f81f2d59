/*
 * Groups a question's background panel, question text and answer holder as one serializable
 * inspector field.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct QuestionAndAnswer
{
    [Space]
    public Image backgroundPanel;
    [Space]
    public Text questionTextField;
    [Space]
    public Transform answerHolder;
}
