/*
 * Holds the road map's two chapter holders and the player image as one serializable inspector
 * group.
 */
using UnityEngine;

[System.Serializable]
public struct RoadMapTransform
{
    [Space]
    public Transform chapter1Holder;
    [Space]
    public Transform chapter2Holder;
    [Space]
    public Transform playerImage;
}
