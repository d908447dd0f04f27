using UnityEngine;

/// <summary>
/// Puts the rigidbody back to still and kinematic, with a trigger collider, so a reused citizen
/// starts out the same each time.
/// </summary>
public class RidingCitizen : MonoBehaviour
{
  Rigidbody myRigidbody;
  BoxCollider myBoxCollider;

  void Awake()
  {
    // Get references to the components, so no GetComponent has to be called
    myRigidbody = GetComponent<Rigidbody>();
    myBoxCollider = GetComponent<BoxCollider>();
  } // Awake()

  void OnDisable()
  {
    // Stop the velocities
    myRigidbody.velocity = Vector3.zero;
    myRigidbody.angularVelocity = Vector3.zero;

    // Put the rigid body back to being kinematic and the box collider to a trigger
    myRigidbody.isKinematic = true;
    myBoxCollider.isTrigger = true;
  } // OnDisable()

}
