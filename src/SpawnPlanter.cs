/*
 * On each enable, with a 2 in 3 chance, takes a planter from the pool and puts it at this object's
 * position and rotation; nothing happens if the pool returns null.
 */
using UnityEngine;

public class SpawnPlanter : MonoBehaviour
{
    private GameObject currentPlanter;

    void OnEnable()
    {
        if (Random.Range(0, 3) < 2) // Around 66% chance to grab a Planter
            Spawn();
    }

    void Spawn()
    {
        currentPlanter = ObjectPools.CurrentObjectPool.PlanterPool.GetPooledObject();

        if (currentPlanter != null)
        {
            currentPlanter.transform.position = transform.position;
            currentPlanter.transform.rotation = transform.rotation;
            currentPlanter.SetActive(true);
        }
    }
}
