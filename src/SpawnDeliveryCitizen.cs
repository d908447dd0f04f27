/*
 * When enabled, takes a delivery citizen from its pool and places it at this object's position and
 * rotation. Nothing is placed if the pool returns null.
 */
using UnityEngine;

public class SpawnDeliveryCitizen : MonoBehaviour
{
    private void OnEnable()
    {
        GameObject WalkingCitizen = ObjectPools.CurrentObjectPool.DeliveryCitizenPool.GetPooledObject();
        if (WalkingCitizen != null)
        {
            WalkingCitizen.transform.position = transform.position;
            WalkingCitizen.transform.rotation = transform.rotation;
            WalkingCitizen.SetActive(true);
        }
    }
}
