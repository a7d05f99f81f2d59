/*
 * Groups the player's image panel, name text and health holder, matching Enemy field for field.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct Player
{
    [Space]
    public Image playerImagePanel;
    [Space]
    public Text playerName;
    [Space]
    public Transform healthHolder;
}
