using System.Collections;
using UnityEngine;

/// <summary>
/// Drives the rex rig procedurally each frame: legs swing on a sine, and body, head and tail tilt
/// by how close the rex is to the jeep.
/// </summary>
public class RavenouseRexAnimation : MonoBehaviour
{
  // These are part of the animation rig
  [SerializeField]
  Transform RexBody, RexUpperJaw, RexHead, RexTail, RexLeftLeg, RexRightLeg;

  // Keep track of the time to calculate the animation
  float timer, distance, distanceSquared;

  // For the head and body, the original euler angles are needed, to offset them later
  Vector3 bodyLocalEulerAngles, upperJawLocalEulerAngles, headLocalEulerAngles, tailLocalEulerAngles, rightLegLocalEulerAngles, leftLegLocalEulerAngles;

  // To calculate how close to the Jeep, we need the Jurassic Jeep position
  [SerializeField]
  GameObject JurassicJeep;

  // Keep track if the Rex has died
  bool isDead;

  /// <summary>
  /// All six angle fields are copied here so later writes only change the x component and keep each
  /// bone's authored y and z.
  /// </summary>
  void Awake()
  {
    // Initialize values
    timer = 0f;

    // Get the original euler angles for calculations later
    bodyLocalEulerAngles = RexBody.localEulerAngles;
    upperJawLocalEulerAngles = RexUpperJaw.localEulerAngles;
    headLocalEulerAngles = RexHead.localEulerAngles;
    tailLocalEulerAngles = RexTail.localEulerAngles;
    rightLegLocalEulerAngles = RexRightLeg.localEulerAngles;
    leftLegLocalEulerAngles = RexLeftLeg.localEulerAngles;
  }

  void OnEnable()
  {
    // Add listeners...
    // For eating citizens and opening jaws
    Robbers.OnRobberHit += ChompAnimation;
    // These subscriptions apply to every rex; the gas tank and energy handlers below are added
    // only when this object is tagged "Player".
    EnergyBar.OnAnotherLife += AnotherLife;
    Police.OnReachDeadPlayer += StandStill;
    JeepCitizenMovement.OnRexEat += ChompAnimation;
    JeepScooter.OnRexEat += ChompAnimation;

    // If the player is attached
    if (gameObject.tag == "Player")
    {
      GasTank.OnGasTankCollected += ChompAnimation;
      // The tag is read again in OnDisable, so changing it while enabled would leave these
      // handlers subscribed.
      EnergyBar.OnEnergyDepleted += StandStill;
      EnergyBar.OnCrashDepleted += StandStill;
    }
  }

  void OnDisable()
  {
    // Remove listeners...
    // For eating citizens and opening jaws
    Robbers.OnRobberHit -= ChompAnimation;
    EnergyBar.OnAnotherLife -= AnotherLife;
    Police.OnReachDeadPlayer -= StandStill;
    JeepCitizenMovement.OnRexEat -= ChompAnimation;
    JeepScooter.OnRexEat -= ChompAnimation;

    // If the player is attached
    if (gameObject.tag == "Player")
    {
      GasTank.OnGasTankCollected -= ChompAnimation;
      EnergyBar.OnEnergyDepleted -= StandStill;
      EnergyBar.OnCrashDepleted -= StandStill;
    }
  }

  void Update()
  {
    //Exit function early if Rex has died
    if (isDead)
      return;

    //Accumulat timer value with elapsed time
    timer += Time.deltaTime * 20f;

    //Calculate rex leg animation
    rightLegLocalEulerAngles.x = Mathf.Sin(timer) * 60f;
    // Adding PI puts the left leg half a cycle behind the right, so one leg is forward while the
    // other is back.
    leftLegLocalEulerAngles.x = Mathf.Sin(timer + Mathf.PI) * 60f;

    //Apply the legs euler angles to their transforms
    RexRightLeg.localEulerAngles = rightLegLocalEulerAngles;
    RexLeftLeg.localEulerAngles = leftLegLocalEulerAngles;

    //Calculate the distance of Rex from the Jeep
    distance = Vector3.Distance(transform.position, JurassicJeep.transform.position);
    // Squared distance makes the tilt fade quickly: at a distance of 5 the value is 25, giving a
    // body tilt of 35 and a head tilt of -35; from about 7.75 units out, both clamp to 0.
    distanceSquared = distance * distance;

    //Calculate head and body tilting animation
    bodyLocalEulerAngles.x = Mathf.Clamp(60f - distanceSquared, 0f, 60f);
    RexBody.localEulerAngles = bodyLocalEulerAngles;
    headLocalEulerAngles.x = Mathf.Clamp(-60f + distanceSquared, -60f, 0f);
    RexHead.localEulerAngles = headLocalEulerAngles;
    tailLocalEulerAngles.x = Mathf.Clamp(-60f + distanceSquared, -60f, 0f);
    RexTail.localEulerAngles = tailLocalEulerAngles;
  } // Update()

  /// <summary>
  /// Freezes the rig in a neutral pose and stops Update; only AnotherLife restarts it.
  /// </summary>
  void StandStill()
  {
    //Set the isDead values, so it can no longer animate
    isDead = true;

    //Zero out rotation values
    bodyLocalEulerAngles = Vector3.zero;
    upperJawLocalEulerAngles = Vector3.zero;
    headLocalEulerAngles = Vector3.zero;
    tailLocalEulerAngles = Vector3.zero;
    rightLegLocalEulerAngles = Vector3.zero;
    leftLegLocalEulerAngles = Vector3.zero;

    //Apply the zeroed out euler angles to rotate everything back to their neutral position
    RexBody.localEulerAngles = bodyLocalEulerAngles;
    RexUpperJaw.localEulerAngles = upperJawLocalEulerAngles;
    RexHead.localEulerAngles = headLocalEulerAngles;
    RexTail.localEulerAngles = tailLocalEulerAngles;
    RexRightLeg.localEulerAngles = rightLegLocalEulerAngles;
    RexLeftLeg.localEulerAngles = leftLegLocalEulerAngles;
  } // StandStill()

  void AnotherLife()
  {
    isDead = false;
  }

  /// <summary>
  /// Each chomp starts its own coroutine, so chomps that overlap both write to the jaw until the
  /// last one ends.
  /// </summary>
  void ChompAnimation()
  {
    //Start chomp coroutine
    StartCoroutine(Chomp());
  } // ChompAnimation()

  /// <summary>
  /// The timer climbs by 20 per second, so a chomp reaches PI after about 0.16 seconds. Over that
  /// span the jaw opens to -45 and closes again.
  /// </summary>
  IEnumerator Chomp()
  {
    float chompTimer = 0f;

    //Rotate the uppper jaw back and forth between 0 and PI for 45 degrees
    while (chompTimer < Mathf.PI)
    {
      chompTimer += Time.deltaTime * 20f;
      upperJawLocalEulerAngles.x = Mathf.Sin(chompTimer) * -45f;
      RexUpperJaw.localEulerAngles = upperJawLocalEulerAngles;
      yield return null;
    } // while

    //Zero out upper jaw angles
    RexUpperJaw.localEulerAngles = Vector3.zero;
  } // Chomp()

}
