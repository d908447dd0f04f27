/*
 * On each enable, with a 1 in 4 chance (Range(0, 4) yields 0 to 3), takes a bus stop from the pool
 * and places it at this transform; if the pool returns null, nothing is placed.
 */
using UnityEngine;

public class SpawnBusStop : MonoBehaviour
{
    private GameObject currentBusStop;

    void OnEnable()
    {
        if (UnityEngine.Random.Range(0, 4) == 0)
        {
            Spawn();
        }
    }

    private void Spawn()
    {
        currentBusStop = ObjectPools.CurrentObjectPool.BusStopPool.GetPooledObject();
        if (currentBusStop != null)
        {
            currentBusStop.transform.position = transform.position;
            currentBusStop.transform.rotation = transform.rotation;
            currentBusStop.SetActive(true);
        }
    }
}
