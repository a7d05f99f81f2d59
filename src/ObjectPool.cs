/*
 * Bundles three SimpleObjectPool references, for answer buttons, health and stars, into one
 * inspector field.
 */
using UnityEngine;

[System.Serializable]
public struct ObjectPool
{
    [Space]
    public SimpleObjectPool answerButtonObjectPool;
    [Space]
    public SimpleObjectPool healthObjectPool;
    [Space]
    public SimpleObjectPool starObjectPool;
}
