/*
 * When enabled, places a pooled walking citizen at this spot with a random heading about y, two
 * times in three.
 */
using UnityEngine;

public class SpawnCitizen : MonoBehaviour
{
    private void OnEnable()
    {
        // Range(0, 3) returns 0, 1 or 2, and 0 and 1 spawn, so two of every three enables place a
        // citizen on average.
        if (Random.Range(0, 3) < 2)
        {
            GameObject WalkingCitizen = ObjectPools.CurrentObjectPool.WalkingCitizenPool.GetPooledObject();
            if (WalkingCitizen != null)
            {
                WalkingCitizen.transform.position = transform.position;
                WalkingCitizen.transform.rotation = transform.rotation;
                // The random yaw is added on top of the spawn point's own rotation.
                WalkingCitizen.transform.Rotate(0, UnityEngine.Random.Range(0, 360.0f), 0);
                WalkingCitizen.SetActive(true);
            }
        }
    }
}
