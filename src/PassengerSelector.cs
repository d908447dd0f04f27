using UnityEngine;

/// <summary>
/// One time in three on average, takes a passenger from the pool and gives it back once this object
/// is disabled.
/// </summary>
public class PassengerSelector : MonoBehaviour
{
  GameObject currentPassenger;

  void OnEnable()
  {
    // Only spawn the rider on a roll of 0
    if (Random.Range(0, 3) != 0)
      return;

    // Request a passenger from the pool
    currentPassenger = ObjectPools.CurrentObjectPool.PassengerCitizenPool.GetPooledObject();

    // If there was an available object in the pool...
    if (currentPassenger != null)
    {
      //Set the parent
      currentPassenger.transform.parent = transform;

      //Set the position to zero
      currentPassenger.transform.localPosition = Vector3.zero;

      //Set the character rotation in the world, where they spawn it
      currentPassenger.transform.rotation = transform.rotation;

      //Activate object
      currentPassenger.SetActive(true);

    } // if

  } // OnEnable()

  void OnDisable()
  {
    // Changing the parent during OnDisable is not allowed, so the return waits until later.
    Invoke("PreDisable", 0f);
  }

  void PreDisable()
  {
    if (currentPassenger != null)
    {
      // Reset the parent of the passenger
      currentPassenger.transform.parent = ObjectPools.CurrentObjectPool.PassengerCitizenPool.gameObject.transform;

      //Set the position to zero
      currentPassenger.transform.localPosition = Vector3.zero;

      //Deactivate object
      currentPassenger.SetActive(false);

      //Remove reference
      currentPassenger = null;

    } // if
  } // PreDisable()

}
