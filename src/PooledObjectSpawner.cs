/*
 * Each time this spawner is enabled, it takes one object from its pool, places it at this
 * transform's position and rotation, and activates it.
 */
using UnityEngine;

public class PooledObjectSpawner : MonoBehaviour
{
    [SerializeField]
    private ObjectPoolerScript PooledObjects;

    private void OnEnable()
    {
        // Because this runs on every enable, re-enabling the spawner places another object.
        GameObject ramp = PooledObjects.GetPooledObject();
        if (ramp != null)
        {
            ramp.transform.position = transform.position;
            ramp.transform.rotation = transform.rotation;
            ramp.SetActive(true);
        }
        else
        {
            // When the pool is empty, nothing is placed and the spawner's name is logged.
            print("Out of pooledObjects: " + gameObject.name);
        }
    }
}
