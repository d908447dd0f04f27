/*
 * After the base crash flash, takes an energy object from the pool and places it 0.4 units further
 * along z with no rotation, then deactivates the citizen. If the pool returns nothing, only the
 * deactivation happens.
 */
using System.Collections;
using UnityEngine;

public class RexCitizenMovement : CitizenMovement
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
