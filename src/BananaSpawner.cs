/*
 * On each enable, takes an energy pickup from the pool and activates it at this object's position
 * and rotation; a null from the pool spawns nothing.
 */
using UnityEngine;

public class BananaSpawner : MonoBehaviour
{
    void OnEnable()
    {
        GameObject banana = ObjectPools.CurrentObjectPool.EnergyPool.GetPooledObject();
        if (banana != null)
        {
            banana.transform.position = transform.position;
            banana.transform.rotation = transform.rotation;
            banana.SetActive(true);
        }
    }

    void OnDisable()
    {
    
    }
}
