using UnityEngine;

/// <summary>
/// Rampage player that turns through ±75 degrees and falls apart when its energy runs out.
/// </summary>
public class WreckingBallPlayer : PlayerRampage
{
  protected override void Awake()
  {
    base.Awake();
    minTurnAngle = -75f;
    maxTurnAngle = 75f;
  } // Awake()

  protected override void CheckGround()
  {
    CheckBoundary();
  }

  protected override void EnergyDepleted()
  {
    WreckPlayer();
  } // EnergyDepleted()

  /// <summary>
  /// Joints are removed before the colliders are made solid and the bodies made dynamic, so the
  /// parts fly apart instead of staying joined.
  /// </summary>
  protected override void WreckPlayer()
  {
    isOutOfEnergy = true;
    isWrecked = true;

    // Destroy the rigidbody on the root
    Destroy(myRigidbody);

    // Destroy FixedJoints
    FixedJoint[] _fixedJoints = transform.GetComponentsInChildren<FixedJoint>();
    for (int i = 0; i < _fixedJoints.Length; i++)
      Destroy(_fixedJoints[i]);

    // Destroy CharacterJoints
    CharacterJoint[] _characterJoints = transform.GetComponentsInChildren<CharacterJoint>();
    for (int i = 0; i < _characterJoints.Length; i++)
      Destroy(_characterJoints[i]);

    // Set all colliders to not triggers
    Collider[] _colliders = transform.GetComponentsInChildren<Collider>();
    for (int i = 0; i < _colliders.Length; i++)
      _colliders[i].isTrigger = false;

    // Set all the rigidbodies to non-kinematic and apply a force
    Rigidbody[] _rigidbodies = transform.GetComponentsInChildren<Rigidbody>();
    for (int i = 0; i < _rigidbodies.Length; i++)
    {
      _rigidbodies[i].isKinematic = false;
      // The blast comes from 2 units behind the player, which throws the parts forward and upward.
      _rigidbodies[i].AddExplosionForce(8f, transform.position - (transform.forward * 2f), 5f, 2f, ForceMode.Impulse);
    }

  } // WreckPlayer()

}
