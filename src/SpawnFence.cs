/*
 * On each enable, with a 2 in 3 chance (Range(0, 3) yields 0, 1 or 2, and 0 and 1 pass), takes a
 * fence from the pool and places it at this transform; a null from the pool means none is placed.
 */
using UnityEngine;

public class SpawnFence : MonoBehaviour
{
    private GameObject currentFence;

    void OnEnable()
    {
        if (UnityEngine.Random.Range(0, 3) < 2)
        {
            Spawn();
        }
    }

    private void Spawn()
    {
        currentFence = ObjectPools.CurrentObjectPool.FencePool.GetPooledObject();
        if (currentFence != null)
        {
            currentFence.transform.position = transform.position;
            currentFence.transform.rotation = transform.rotation;
            currentFence.SetActive(true);
        }
    }
}
