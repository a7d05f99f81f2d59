/*
 * Groups an enemy's image panel, name text and health holder as one serializable inspector field.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public struct Enemy
{
    [Space]
    public Image enemyImagePanel;
    [Space]
    public Text enemyName;
    [Space]
    public Transform healthHolder;
}
