using UnityEngine;

public class TackyTourist : Player
{
  [SerializeField]
  Transform Tourist;

  /// <summary>
  /// Each delivery also spawns a heart above the tourist, provided the pool has one free.
  /// </summary>
  protected override void DeliveredGood()
  {
    base.DeliveredGood();

    // Request a heart from the pool
    GameObject _heart = ObjectPools.CurrentObjectPool.HeartPool.GetPooledObject();

    // If there was an available object in the pool...
    if (_heart != null)
    {
      // Set the starting position
      _heart.transform.position = Tourist.position + Tourist.up;

      //Set the heart rotation in the world
      _heart.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

      //Activate object
      _heart.SetActive(true);
    } // if

  } // DeliveredGood()

}
