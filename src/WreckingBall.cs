/*
 * Caps the ball's rigidbody speed at 10 each frame and clamps its x position so the sphere stays
 * inside the -5.5 to 5.5 lane.
 */
using UnityEngine;

public class WreckingBall : MonoBehaviour
{
  Rigidbody myRigidbody;
  Collider mySphereCollider;
  Vector3 position;

  void Awake()
  {
    myRigidbody = GetComponent<Rigidbody>();
    mySphereCollider = GetComponent<SphereCollider>();
  } // Awake()

  void Update()
  {
    // If the velocity is too high cap it out
    if (myRigidbody.velocity.magnitude > 10f)
      myRigidbody.velocity = (myRigidbody.velocity.normalized) * 10f;

    CheckBoundary();

  } // Update()

  private void CheckBoundary()
  {
    position = transform.position;

    // Example: an extent of 0.5 means any x above 5.0 is pulled back to 4.9, leaving a 0.1 margin
    // inside the limit.
    if (position.x > 5.5f - mySphereCollider.bounds.extents.x)
    {
      position.x = 5.4f - mySphereCollider.bounds.extents.x;
    } 
    else if (position.x < -5.5f + mySphereCollider.bounds.extents.x)
    {
      position.x = -5.4f + mySphereCollider.bounds.extents.x;
    }

    transform.position = position;
  } // CheckBoundary()

}
