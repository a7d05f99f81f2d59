/*
 * Pairs a notification's message text with its confirm button as one serializable inspector field.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct NotificationCanvas
{
    [Space]
    public Text notificationText;
    [Space]
    public GameObject confirmButton;
}
