/*
 * Groups a panel and a dialog object for each side, player and enemy, so Unity shows them as one
 * nested inspector field.
 */
using UnityEngine;

[System.Serializable]
public struct DialogObjectReferences
{
    [Space]
    public GameObject playerPanel;
    [Space]
    public GameObject playerDialog;
    [Space]
    public GameObject enemyPanel;
    [Space]
    public GameObject enemyDialog;
}
