using UnityEngine;

/// <summary>
/// A rampage player that also drives its four legs procedurally, at a speed that rises with each
/// crash attack.
/// </summary>
public class RudeRhino : PlayerRampage
{
  [SerializeField]
  AudioClip RhinoGrunt;

  [SerializeField]
  Transform FRLeg, FLLeg, RRLeg, RLLeg;

  Vector3 FRLegEulerAngles, FLLegEulerAngles, RRLegEulerAngles, RLLegEulerAngles;

  /// <summary>
  /// The rear timers start a quarter cycle off and the left timers run backwards, which sets the
  /// legs to different phases of the gait.
  /// </summary>
  float FRtimer, FLTimer, RRTimer = Mathf.PI * 0.5f, RLTimer = -Mathf.PI * 0.5f, runningSpeed = 10f;

  protected override void Awake()
  {
    base.Awake();

    //Initialize euler angles
    FRLegEulerAngles = Vector3.zero;
    FLLegEulerAngles = Vector3.zero;
    RRLegEulerAngles = Vector3.zero;
    RLLegEulerAngles = Vector3.zero;
  } // Awake()

  protected override void StandStill()
  {
    base.StandStill();

    //Zero out euler angles
    FRLegEulerAngles = Vector3.zero;
    FLLegEulerAngles = Vector3.zero;
    RRLegEulerAngles = Vector3.zero;
    RLLegEulerAngles = Vector3.zero;

    //Apply all euler angles to reset back to starting positions
    FRLeg.localEulerAngles = FRLegEulerAngles;
    FLLeg.localEulerAngles = FLLegEulerAngles;
    RRLeg.localEulerAngles = RRLegEulerAngles;
    RLLeg.localEulerAngles = RLLegEulerAngles;
  } // StandStill()

  protected override void OnCrashAttack()
  {
    base.OnCrashAttack();

    //Play the grunt
    AudioManager.Instance.PlayAudioClip(RhinoGrunt, Random.Range(0.9f, 1.3f), 1f);

    //Zag
    rotation.y += Random.Range(-15f, 15f);

    //Increase legs speed
    runningSpeed += 0.1f;
    // Each attack adds 0.1, so it takes 140 attacks to go from 10 to the cap of 24.
    if (runningSpeed > 24f)
      runningSpeed = 24f;

    //Play animation
    myAnimator.SetTrigger("HeadButt");

  } // OnCrashAttack()

  protected override void Update()
  {
    base.Update();

    //Exit early if dead
    if (isStandStill)
      return;

    //Accumulate timer values
    FRtimer += Time.deltaTime * runningSpeed;
    RRTimer += Time.deltaTime * runningSpeed;
    FLTimer -= Time.deltaTime * runningSpeed;
    RLTimer -= Time.deltaTime * runningSpeed;

    //Calculate leg rotations
    FRLegEulerAngles.x = Mathf.Sin(FRtimer) * 45f;
    FLLegEulerAngles.x = Mathf.Sin(FLTimer) * 45f;
    RRLegEulerAngles.x = Mathf.Sin(RRTimer) * 45f;
    RLLegEulerAngles.x = Mathf.Sin(RLTimer) * 45f;

    //Apply leg rotations
    FRLeg.localEulerAngles = FRLegEulerAngles;
    FLLeg.localEulerAngles = FLLegEulerAngles;
    RRLeg.localEulerAngles = RRLegEulerAngles;
    RLLeg.localEulerAngles = RLLegEulerAngles;
  } // Update()

}
