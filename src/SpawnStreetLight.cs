/*
 * On enable, with a 1 in 8 chance, places a pooled street light at this object's position and
 * rotation. It skips this if a ray cast 3.2 units up from here hits anything on the traffic
 * layers.
 */
using UnityEngine;

public class SpawnStreetLight : MonoBehaviour
{
    private GameObject currentStreetLight;
    
	[SerializeField]
	private LayerMask trafficLayerMask = (1 << 8);

    void OnEnable()
    {
        if (Random.Range(0, 8) == 0)
        {
        	// Don't spawn a street light if something is in the way...
            if(Physics.Raycast(transform.position, transform.up, 3.2f, trafficLayerMask))
                return;

        	SpawnStreetLights();
        }
    }

    void SpawnStreetLights()
    {
        currentStreetLight = ObjectPools.CurrentObjectPool.StreetLightPool.GetPooledObject();

        if (currentStreetLight != null)
        {
            currentStreetLight.transform.position = transform.position;
            currentStreetLight.transform.rotation = transform.rotation;
            currentStreetLight.SetActive(true);
        }
    }
}
