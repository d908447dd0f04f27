using UnityEngine;

/// <summary>
/// Takes a riding citizen from the pool while this object is enabled and gives it back afterwards.
/// </summary>
public class DriverSelector : MonoBehaviour
{
  GameObject currentDriver;

  void OnEnable()
  {
    // Request a driver from the pool
    currentDriver = ObjectPools.CurrentObjectPool.RidingCitizenPool.GetPooledObject();

    // If there was an available object in the pool...
    if (currentDriver != null)
    {
      //Set the parent
      currentDriver.transform.parent = transform;

      //Set the position to zero
      currentDriver.transform.localPosition = Vector3.zero;

      //Set the character rotation in the world, where they spawn it
      currentDriver.transform.rotation = transform.rotation;

      //Activate object
      currentDriver.SetActive(true);

    } // if

  } // OnEnable()

  void OnDisable()
  {
    // The return is put off with Invoke because Unity does not allow parents to be changed while
    // an object is being disabled.
    Invoke("PreDisable", 0f);
  }

  void PreDisable()
  {
    if (currentDriver != null)
    {
      // Reset the parent of the driver
      currentDriver.transform.parent = ObjectPools.CurrentObjectPool.RidingCitizenPool.gameObject.transform;

      //Set the position to zero
      currentDriver.transform.localPosition = Vector3.zero;

      //Deactivate object
      currentDriver.SetActive(false);

      //Remove reference
      currentDriver = null;

    } // if
  } // PreDisable()

}
