/*
 * Always takes a sidewalk piece from the pool on enable and places it here. On disable it
 * deactivates the piece again so it can be reused.
 */
using UnityEngine;

public class SpawnSidewalk : MonoBehaviour
{
    private GameObject currentSidewalk;
    void OnEnable()
    {
        GrabSidewalk();
    }

    void OnDisable()
    {
        if(currentSidewalk != null)
        {
            currentSidewalk.SetActive(false);
            // Clearing the reference means a second OnDisable leaves the piece alone.
            currentSidewalk = null;
        }
    }

    void GrabSidewalk()
    {
        currentSidewalk = ObjectPools.CurrentObjectPool.SideWalkPool.GetPooledObject();

        if (currentSidewalk != null)
        {
            currentSidewalk.transform.position = transform.position;
            currentSidewalk.transform.rotation = transform.rotation;
            currentSidewalk.SetActive(true);
        }
    }
}
