/*
 * Reuses GameObjects made from a prefab: GetObject pops an inactive instance or instantiates a new
 * one tagged with a PooledObject that points back to this pool, and ReturnObject parks tagged
 * instances, inactive, under the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleObjectPool : MonoBehaviour {
    Stack<GameObject> inactiveInstances = new Stack<GameObject>();
    [Space]
    public GameObject prefab;

    public GameObject GetObject() {
        GameObject spawnedObject;
        if (inactiveInstances.Count > 0) {
            spawnedObject = inactiveInstances.Pop();
        }
        else {
            spawnedObject = GameObject.Instantiate(prefab);
            PooledObject pooledObject = spawnedObject.AddComponent<PooledObject>();
            pooledObject.pool = this;
        }

        spawnedObject.transform.SetParent(null);
        spawnedObject.SetActive(true);

        return spawnedObject;
    }

    public void ReturnObject(GameObject toReturn) {
        PooledObject pooledObject = toReturn.GetComponent<PooledObject>();

        // GetObject sets only the lowercase pool field, and that is the one checked here; objects
        // from another pool or never pooled are destroyed instead.
        if (pooledObject != null && pooledObject.pool == this) {
            toReturn.transform.SetParent(transform);
            toReturn.SetActive(false);

            inactiveInstances.Push(toReturn);
        }
        else {
            Debug.LogWarning(toReturn.name + "was returned to a pool it wasn't spawned from! Destroying.");
            Destroy(toReturn);
        }

    }
}

public class PooledObject:MonoBehaviour
{
    internal SimpleObjectPool pool;
    public SimpleObjectPool Pool;
}
