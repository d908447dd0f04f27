/*
 * After the base crash flash, takes an energy object from the pool and places it 0.4 units further
 * along z, unrotated. It then deactivates the scooter, which also lowers the spawner's shared
 * count through OnDisable.
 */
using System.Collections;
using UnityEngine;

public class RexScooter : Scooter
{
    protected override IEnumerator Flash()
    {
        yield return base.Flash();

        GameObject newEnergy = ObjectPools.CurrentObjectPool.EnergyPool.GetPooledObject();

        if(newEnergy != null)
        {
            Vector3 position = transform.position;
            position.z += .4f;
            newEnergy.transform.position = position;
            newEnergy.transform.rotation = Quaternion.identity;
            newEnergy.SetActive(true);
        }

        gameObject.SetActive(false);
    }
}
