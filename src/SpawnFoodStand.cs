/*
 * When enabled, takes a food stand from the pool with a 4 in 7 chance, about 57%, and places it at
 * this object's position and rotation. An empty pool gives nothing.
 */
using UnityEngine;

public class SpawnFoodStand : MonoBehaviour
{
    private GameObject currentFoodStand;

    void OnEnable()
    {
        if (Random.Range(0, 7) < 4) // Around over 50% chance to grab a Food Stand
            Spawn();
    }

    void Spawn()
    {
        currentFoodStand = ObjectPools.CurrentObjectPool.FoodStandPool.GetPooledObject();

        if (currentFoodStand != null)
        {
            currentFoodStand.transform.position = transform.position;
            currentFoodStand.transform.rotation = transform.rotation;
            currentFoodStand.SetActive(true);
        }
    }
}
