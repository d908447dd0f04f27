using UnityEngine;

/// <summary>
/// Skater with hand-rolled vertical motion: ramps tagged "Jump" launch it, other ground sets its
/// pitch and height, and gravity acts when nothing is below.
/// </summary>
public class SlickSkater : Player
{
  public delegate void DefaultAction();
  public static event DefaultAction OnJump;
  public static event DefaultAction OnTrickPerformed;

  [SerializeField]
  AudioClip DeliveryAudioClip;

  float vSpeed = 0f, gravity = 9.8f;

  protected override void OnEnable()
  {
    // Call on the base class
    base.OnEnable();
  } // OnEnable()

  protected override void OnDisable()
  {
    // Call on the base class
    base.OnDisable();
  } // OnDisable()

  protected override void CheckGround()
  {
    RaycastHit hit;
    if (Physics.Raycast(transform.position + raycastOffset, Vector3.down, out hit, 0.4f, GroundLayerMask, QueryTriggerInteraction.Ignore))
    {
      if (hit.collider.CompareTag("Jump"))
      {
        // Perform trick only if the skater has not yet jumped
        if (vSpeed < 3f)
        {
          AudioManager.Instance.PlayAudioClip(DeliveryAudioClip, 1f, 0.6f);
          vSpeed = 3f;
          myAnimator.SetInteger("Trick", Random.Range(0, 7));
          if (OnJump != null)
            OnJump();
        } // if
      } // if
      else
      {
        // Adjust the rotations to match the slope of the ramp
        rotation.x = hit.transform.localEulerAngles.x;

        // Just to clean up the euler angles in the editor so they don't show a huge negative number
        if (rotation.x > 180f)
          rotation.x -= 360f;

        //Adjust the position to the ground height
        position.y = hit.point.y;

        // Landing sets the vertical speed to zero, which is what lets the next jump collider
        // trigger again.
        vSpeed = 0f;
      } // else
    } // if
    else
    {
      vSpeed -= gravity * Time.deltaTime;

      // Adjust the rotation so it doesn't get stuck after jumping on a ramp
      if (rotation.x != 0f)
        rotation.x += (0f - rotation.x) * Time.deltaTime * 3f;
    } // else

    // The factor of 2 doubles both the jump and the fall speed compared with the vSpeed values.
    position.y += vSpeed * Time.deltaTime * 2f;

    CheckBoundary();

  } // CheckGround()

  /// <summary>
  /// Not called from this file; it clears the trick, raises OnTrickPerformed and spawns a heart
  /// when the pool has one free.
  /// </summary>
  void ResetAnimation()
  {
    myAnimator.SetInteger("Trick", 0);

    //If the DUDE has successfully jumped
    if (OnTrickPerformed != null)
      OnTrickPerformed();

    // Request a heart from the pool
    GameObject _heart = ObjectPools.CurrentObjectPool.HeartPool.GetPooledObject();

    // If there was an available object in the pool...
    if (_heart != null)
    {
      // Set the starting position
      _heart.transform.position = transform.position + transform.up;

      //Set the heart rotation in the world
      _heart.transform.rotation = Quaternion.Euler(0f, 90f, 0f);

      //Activate object
      _heart.SetActive(true);
    } // if

  } // ResetAnimation()

  /// <summary>
  /// Resets the rotation and turns the player away from the ramp
  /// </summary>
  /// <param name="x">Position of the ramp</param>
  public void ResetRotation(float x)
  {
    rotation = Vector3.zero;

    // Choose which way they turn based on which side of the ramp they are on
    if (transform.position.x < x)
      rotation.y = -20f;
    else
      rotation.y = 20f;
  } // ResetRotation()

  protected override void WreckPlayer()
  {
    // The physics components and the animator are removed before the base wreck logic runs.
    Destroy(myRigidbody);

    for (int i = 0; i < myColliders.Length; i++)
      Destroy(myColliders[i]);

    Destroy(myAnimator);

    base.WreckPlayer();

  } // WreckPlayer()

}
