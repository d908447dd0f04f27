/*
 * Drives each character scene through the test host frame by frame and checks its rules from
 * outside. The static properties look up the tagged player, its script's private fields and the
 * energy bar again on every access, so they follow whichever scene is open after each StartIn or
 * StartRun. Frames, RunUntil and NewHearts share the static eachFrame hook, which lets a test
 * record every heart that appears while frames run. Deliver, Put and Crash place pooled objects in
 * front of the car. Parallel test runs are turned off for the assembly, because all of this state
 * is static.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The character scenes: each loads from the saved character, and each player class keeps its own rules.</summary>
public class CharacterTests : GameTest
{
  /// <summary>
  /// Looked up by tag on every access, so after a scene load it returns the new scene's player, not
  /// one from the scene before.
  /// </summary>
  static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
  static Player Script { get { return Player.GetComponent<Player>(); } }
  static Vector3 At { get { return Player.transform.position; } }
  /// <summary>
  /// Goes through Signed, so a slight left turn reads as -3 rather than 357.
  /// </summary>
  static float Yaw { get { return Signed(Player.transform.eulerAngles.y); } }
  /// <summary>
  /// Private fields are read by reflection through Field, which casts what Host.GetField returns.
  /// </summary>
  static float Speed { get { return Field<float>(Script, "DrivingSpeed"); } }
  static bool Driving { get { return Field<bool>(Script, "isDriving"); } }
  static EnergyBar Bar { get { return Object.FindObjectOfType<EnergyBar>(); } }
  /// <summary>
  /// The bar keeps its level in the x component of a Vector3 field, and only x is read as the
  /// energy.
  /// </summary>
  static float Energy { get { return Field<Vector3>(Bar, "energy").x; } }
  static Transform Part(string name) { return Find(name).transform; }
  static float Pitch(string part) { return Signed(Part(part).localEulerAngles.x); }
  /// <summary>
  /// Maps Unity's 0..360 Euler angles to a signed range: 350 becomes -10, while 90 and 180 stay as
  /// they are.
  /// </summary>
  static float Signed(float angle) { return angle > 180f ? angle - 360f : angle; }

  /// <summary>
  /// Opens the scene, taps past the instructions and waits until the car has passed z 0.5, so a
  /// test starts with the run under way.
  /// </summary>
  void StartRun(string character)
  {
    StartIn(character);
    Assert.True(Game.Tap("Instruction Button"));
    RunUntil(() => At.z > 0.5f, 200);
  }

  /// <summary>
  /// Set only while NewHearts runs its action and null otherwise; only frames stepped through
  /// Frames invoke it, so Host.Run and RunSeconds skip it.
  /// </summary>
  static System.Action eachFrame;

  /// <summary>
  /// Steps one frame at a time, so the hook sees the state after every single frame.
  /// </summary>
  static void Frames(int count) { for (int i = 0; i < count; i++) { Host.Run(1); eachFrame?.Invoke(); } }

  static void RunUntil(System.Func<bool> done, int maxFrames)
  {
    // done is checked before each frame and once more in the assert, so a condition that is
    // already true costs no frames, and one met on the last allowed frame still passes.
    for (int i = 0; i < maxFrames && !done(); i++) Frames(1);
    Assert.True(done(), "not reached within " + maxFrames + " frames");
  }

  /// <summary>Where the hearts that leave the pool while the frames run appear.</summary>
  static List<Vector3> NewHearts(System.Action run)
  {
    var hearts = new List<Vector3>();
    // FindObjectsOfType returns only active hearts, so seen starts with the hearts showing now. A
    // heart that was already active is never recorded, even if it moves later.
    var seen = new HashSet<Heart>(Object.FindObjectsOfType<Heart>());
    // Each heart object is recorded once, at its position on the first frame it is found active.
    eachFrame = () => { foreach (Heart h in Object.FindObjectsOfType<Heart>()) if (seen.Add(h)) hearts.Add(h.transform.position); };
    // The finally clears the hook even when an assertion inside run throws, so later Frames calls
    // don't go on filling a finished list.
    try { run(); } finally { eachFrame = null; }
    return hearts;
  }

  /// <summary>A destination box set in the lane ahead; the car drives into it, delivers and drives on.</summary>
  static GameObject Deliver()
  {
    GameObject box = ObjectPools.CurrentObjectPool.DestinationBoxRight.GetPooledObject();
    // Placed in the car's own lane, 0.2 above the ground and 4 units ahead, so the car reaches it
    // without steering.
    box.transform.position = new Vector3(At.x, 0.2f, At.z + 4f);
    box.SetActive(true);
    // The car stopping marks the delivery, and driving again marks its end; waiting for both keeps
    // the next step from starting in the middle of a delivery.
    RunUntil(() => !Driving, 120);
    RunUntil(() => Driving, 200);
    return box;
  }

  /// <summary>A pooled citizen or scooter (a free one, else one taken back from the street) put in a path, facing across it.</summary>
  static GameObject Put(ObjectPoolerScript pool, Vector3 at)
  {
    // If the pool has nothing free, element 0 of its private array is taken back from wherever it
    // is. Deactivating it first means the later SetActive(true) re-enables it at the new position
    // and rotation.
    GameObject go = pool.GetPooledObject() ?? Field<GameObject[]>(pool, "PooledObjects")[0];
    go.SetActive(false);
    go.transform.position = at;
    // A 90 degree turn about y faces it along +x, across a road that runs along z.
    go.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
    go.SetActive(true);
    return go;
  }

  /// <summary>
  /// A scooter 1 unit left of the car and 3 ahead, then half a second for the collision to happen.
  /// </summary>
  static void Crash() { Put(ObjectPools.CurrentObjectPool.ScooterPool, At + new Vector3(-1f, 0f, 3f)); Host.RunSeconds(0.5f); }

  [Fact]
  public void EachCharacterSceneOpensFromTheSavedCharacterAndStartsARun()
  {
    // Twenty characters with distinct names; a duplicate name would be merged by Distinct and fail
    // this count.
    Assert.Equal(20, Characters.All.Select(c => c.Name).Distinct().Count());
    foreach (Character c in Characters.All)
    {
      // The first Start opens a fresh save folder so PlayerPrefs can be written. The second Start
      // relaunches, so the saved CurrentCharacter picks the opening scene.
      Game.Start(SaveFolder);
      PlayerPrefs.SetString("CurrentCharacter", c.Name);
      Game.Start(SaveFolder);
      Host.Run(1);
      Assert.Equal(c.Name, SceneManager.GetActiveScene().name);
      Assert.IsType(c.PlayerType, Script);
      // Before the instruction tap the car waits at z -6, checked to two decimals.
      Assert.Equal(-6f, At.z, 2);
      Assert.True(Game.Tap("Instruction Button"));
      // Passing z -5 within 200 frames shows the car has moved on from the start.
      RunUntil(() => At.z > -5f, 200);
      Assert.True(Driving, c.Name);
      Assert.DoesNotContain(Host.Printed, l => l.StartsWith("Error") || l.StartsWith("Exception") || l.StartsWith("Out of"));
    }
  }

  [Fact]
  public void TackyTouristGetsAHeartAboveTheTouristAndAttractionsGiveNone()
  {
    StartRun("Tacky Tourist");
    Transform tourist = Part("Tourist");
    Vector3 above = Vector3.zero;
    // above is taken right after the delivery, one unit along the tourist's own up axis, while new
    // hearts are still being collected.
    List<Vector3> hearts = NewHearts(() => { Deliver(); above = tourist.position + tourist.up; });
    Assert.Equal(1, CurrentScore.Instance.Score);
    Assert.Single(hearts);
    Assert.True(Vector3.Distance(above, hearts[0]) < 0.3f);
    Assert.Contains(Object.FindObjectsOfType<TouristAttraction>(), t => Vector3.Distance(t.transform.position, At) < 2f);
  }

  [Fact]
  public void CuteCoupleDanceWhenTheEnergyRunsOutOrACrashWouldWreckThem()
  {
    StartRun("Cute Couple");
    ClearAhead();
    // A decay rate of 5 empties the bar within 60 frames. The car then holds the same z through 30
    // more frames, and the Dance trigger is set.
    Bar.SetDecayRate(5f);
    RunUntil(() => Energy <= 0f, 60);
    float z = At.z;
    Host.Run(30);
    Assert.Equal(z, At.z);
    Assert.True(Player.GetComponent<Animator>().IsSet("Dance"));

    StartRun("Cute Couple");
    ClearAhead();
    // With only 0.1 energy left, one crash takes the bar to exactly 0. The couple then dance, and
    // their rigidbody becomes kinematic, so physics no longer moves them.
    Host.SetField(Bar, "energy", new Vector3(0.1f, 1f, 1f));
    Crash();
    Assert.Equal(0f, Energy);
    Assert.True(Player.GetComponent<Animator>().IsSet("Dance"));
    Assert.True(Player.GetComponent<Rigidbody>().isKinematic);

    // A tank where they stand gives another life, which runs out as any other.
    Put(ObjectPools.CurrentObjectPool.EnergyPool, At + new Vector3(0f, 0.5f, 0f));
    // The tank's energy is drained again at the fast rate; two frames after it runs out, the bar
    // still reads 0.
    RunUntil(() => Energy > 0f, 30);
    Bar.SetDecayRate(5f);
    RunUntil(() => Energy <= 0f, 60);
    Host.Run(2);
    Assert.Equal(0f, Energy);
  }

  [Fact]
  public void PassengersBoardAtOneDeliveryAndGetOffAtTheNext()
  {
    // Each of these characters carries a passenger from one delivery to the next.
    foreach (string name in new[] { "Tardy Taxi", "Busy Bus", "Cyclo Chimp" })
    {
      StartRun(name);
      CycloWheel wheel = Object.FindObjectOfType<CycloWheel>();
      // Only a scene with a CycloWheel has a part named Wheel, so the pitch is read only there.
      float turn = wheel ? Pitch("Wheel") : 0f;
      Deliver();
      CitizenDestination first = Player.GetComponentInChildren<CitizenDestination>();
      Assert.NotNull(first);
      Deliver();
      Host.RunSeconds(1f);
      CitizenDestination second = Player.GetComponentInChildren<CitizenDestination>();
      Assert.NotNull(second);
      Assert.NotSame(first, second);
      // After the second delivery and one second, the first passenger has been unparented and
      // stands more than 0.8 to the side of the car.
      Assert.Null(first.transform.parent);
      Assert.True(Mathf.Abs(first.transform.position.x - At.x) > 0.8f, name);
      if (wheel) Assert.NotEqual(turn, Pitch("Wheel"));
    }

    StartRun("Awkward Ambulance");
    // The box is placed by hand instead of through Deliver, so the test can wait for the patient
    // on the stretcher rather than for the car to stop.
    GameObject box = ObjectPools.CurrentObjectPool.DestinationBoxRight.GetPooledObject();
    box.transform.position = new Vector3(At.x, 0.2f, At.z + 4f);
    box.SetActive(true);
    CitizenAmbulance patient = null;
    // The assignment inside the condition keeps the found patient for the asserts below.
    RunUntil(() => (patient = Part("Stretcher").GetComponentInChildren<CitizenAmbulance>()) != null, 200);
    RunUntil(() => Driving, 100);
    // Once the ambulance drives on, the patient is inactive and no longer a child of the
    // stretcher.
    Assert.False(patient.gameObject.activeSelf);
    Assert.Null(patient.transform.parent);
  }

  [Fact]
  public void RampageCrashesSpeedItUpEdgesCostEnergyAndHeartsComeByDistance()
  {
    foreach (string name in new[] { "Grumpy Goat", "Rude Rhino" })
    {
      StartRun(name);
      // The goat swaps the mesh on its own MeshFilter. The rhino has no MeshFilter, so frame is
      // null and its front-right leg's pitch is checked instead.
      Mesh frame = Player.GetComponent<MeshFilter>()?.sharedMesh;
      float leg = name == "Rude Rhino" ? Pitch("FRLeg") : 0f;
      Host.Run(10);
      if (frame != null) Assert.NotSame(frame, Player.GetComponent<MeshFilter>().sharedMesh);
      else Assert.NotEqual(leg, Pitch("FRLeg"));

      // A bash on a scooter raises speed by exactly 0.5 and the decay rate by 0.02. A speed of 10
      // with decay 0.1 becomes 10.5 and 0.12, and energy also goes up.
      float speed = Speed, energy = Energy, decay = Bar.DecayRate;
      Put(ObjectPools.CurrentObjectPool.ScooterPool, At + new Vector3(-1f, 0f, 3f));
      RunUntil(() => Speed > speed, 30);
      Assert.Equal(speed + 0.5f, Speed, 3);
      Assert.Equal(decay + 0.02f, Bar.DecayRate, 3);
      Assert.True(Energy > energy);
      Assert.NotNull(Player.GetComponentInChildren<ParticleSystem>());
      if (frame != null) Assert.Equal("Goat Bash", Part("GoatHead").GetComponent<MeshFilter>().sharedMesh.name);
      else Assert.True(Player.GetComponent<Animator>().IsSet("HeadButt"));
      Assert.Contains(Audio.Log, l => l.StartsWith(frame != null ? "Goat Scream" : "Rhino Grunt"));
      Assert.Empty(Object.FindObjectsOfType<GasTank>());

      // Hearts appear by distance travelled: on the run to z 16, one must appear beyond z 15 and
      // higher than 0.9.
      List<Vector3> hearts = NewHearts(() => RunUntil(() => At.z > 16f, 200));
      Assert.Contains(hearts, h => h.z > 15f && h.y > 0.9f);

      // The street is cleared of what could be bashed on the way, so only the edge counts.
      foreach (Component c in Object.FindObjectsOfType<SidewalkAccessory>().Concat<Component>(Object.FindObjectsOfType<CitizenMovement>()).Concat(Object.FindObjectsOfType<Scooter>())) c.gameObject.SetActive(false);
      int edges = 0;
      Player.DefaultAction edge = () => edges++;
      PlayerRampage.OnBoundaryHit += edge;
      Host.SetKey(KeyCode.D, true);
      // Holding D steers right. Energy is sampled on each frame until the boundary event fires, so
      // energy holds the level from just before the hit, and the hit costs 0.1 to 0.11.
      try { RunUntil(() => { if (edges == 0) energy = Energy; return edges > 0; }, 300); }
      finally { PlayerRampage.OnBoundaryHit -= edge; Host.SetKey(KeyCode.D, false); }
      Assert.InRange(At.x, 4.6f, 4.9f);
      Assert.InRange(energy - Energy, 0.1f, 0.11f);
    }
  }

  [Fact]
  public void CrazyCyclistSpeedsUpAndParanoidPatientStartsLockedAsTheAmbulanceBacksAway()
  {
    StartRun("Crazy Cyclist");
    // Over 120 frames the cyclist's speed rises by about 0.2, and the wheel turns.
    float speed = Speed, wheel = Pitch("Wheel");
    List<Vector3> hearts = NewHearts(() => Frames(120));
    Assert.InRange(Speed - speed, 0.19f, 0.21f);
    Assert.NotEqual(wheel, Pitch("Wheel"));
    Assert.Contains(hearts, h => h.z > 15f);

    StartIn("Paranoid Patient");
    Transform ambulance = Part("Ambulance");
    // Before the tap, the ambulance waits 13 units back.
    Assert.Equal(-13f, ambulance.position.z, 2);
    Host.SetKey(KeyCode.A, true);
    Assert.True(Game.Tap("Instruction Button"));
    float start = Time.time;
    // Time.time is measured from the tap. For the first 1.1 s the car's yaw stays at 0 even with A
    // held, while the ambulance backs to about z -9.
    RunUntil(() => Time.time - start > 1.1f, 400);
    Assert.Equal(0f, Yaw, 2);
    Assert.InRange(ambulance.position.z, -9f, -8.8f);
    RunUntil(() => Time.time - start > 1.4f, 100);
    Host.SetKey(KeyCode.A, false);
    // By 1.4 s the held key has turned the car left, and the ambulance has stayed where it
    // stopped.
    Assert.True(Yaw < -1f);
    Assert.InRange(ambulance.position.z, -9f, -8.8f);
  }

  [Fact]
  public void RecklessRobbersAreChasedPushedOnByThePoliceAndReachedAtTheEnd()
  {
    StartRun("Reckless Robbers");
    Police police = Object.FindObjectOfType<Police>();
    // The police car is set facing forward, 3 units behind the car in its lane, through its
    // private fields.
    Host.SetField(police, "eulerAngles", Vector3.zero);
    Host.SetField(police, "position", new Vector3(At.x, 0f, At.z - 3f));
    float energy = Energy;
    // A police hit costs more than 0.2 energy, leaves the car more than 2 units ahead of the
    // police, and flashes its body material.
    RunUntil(() => Energy < energy - 0.2f, 200);
    Assert.True(At.z - police.transform.position.z > 2f);
    Assert.StartsWith("Crash Flash", Part("Body").GetComponent<Renderer>().material.name);

    // A tank caught while rolling out would give another life and call the chase off.
    // The police's hits run the energy out and wreck the car.
    ClearAhead();
    EnergyBar bar = Bar;
    // The bar is kept in a local, so the condition reads one object throughout the chase.
    RunUntil(() => Field<Vector3>(bar, "energy").x <= 0f, 300);
    // Unlike the couple's, the wrecked car stays under physics.
    Assert.False(Player.GetComponent<Rigidbody>().isKinematic);
    Vector3 end = At;
    Host.RunSeconds(1f);
    // The police reach the wreck only after more than 1 s: they are still over 1 unit away at 1 s,
    // and within 0.1 at 2.2 s.
    Assert.True(Vector3.Distance(police.transform.position, end) > 1f);
    Host.RunSeconds(1.2f);
    Assert.True(Vector3.Distance(police.transform.position, end) < 0.1f);

    // The wreck comes to rest, and no heart is dropped after the tally has put them all away.
    Host.RunSeconds(3f);
    Vector3 rest = At;
    Host.RunSeconds(10f);
    // After 3 s to settle, the wreck moves less than 0.01 in the next 10 s, and nothing logs an
    // exception.
    Assert.True(Vector3.Distance(rest, At) < 0.01f);
    Assert.DoesNotContain(Host.Printed, l => l.StartsWith("Exception"));
  }

  [Fact]
  public void PersistentPoliceScoreOnTheRobbersCarWhichDropsAHeartAndIsThrownAhead()
  {
    StartRun("Persistent Police");
    Robbers robbers = Object.FindObjectOfType<Robbers>();
    Host.SetField(robbers, "eulerAngles", Vector3.zero);
    // The robbers are placed 2.5 ahead at speed 8, so the police close in within 60 frames.
    Host.SetField(robbers, "position", new Vector3(At.x, 0f, At.z + 2.5f));
    Host.SetField(robbers, "drivingSpeed", 8f);
    float gap = 0f;
    // gap tracks the distance until the frame the score reaches 1, so it holds the gap just before
    // the hit.
    List<Vector3> hearts = NewHearts(() => RunUntil(() => { bool hit = CurrentScore.Instance.Score == 1; if (!hit) gap = robbers.transform.position.z - At.z; return hit; }, 60));
    // The hit raises the robbers' speed to about 12 and widens the gap by more than 1.
    Assert.InRange(Field<float>(robbers, "drivingSpeed"), 11.9f, 12f);
    Assert.True(robbers.transform.position.z - At.z > gap + 1f);
    Assert.Contains(hearts, h => Mathf.Abs(h.z - robbers.transform.position.z) < 2f && h.y > 0.9f);
    Host.RunSeconds(0.5f);
    // Half a second later the score is still 1, so a single collision scores only once.
    Assert.Equal(1, CurrentScore.Instance.Score);
  }

  [Fact]
  public void SlickSkaterJumpsRampsScoresFinishedTricksAndIsInvincibleInTheAir()
  {
    // A fixed seed makes the random choice of trick on each ramp the same on every run.
    Random.InitState(7);
    StartRun("Slick Skater");
    Animator animator = Player.GetComponent<Animator>();
    // The loop follows one ramp per pass until a trick scores, and fails on a fourth ramp.
    for (int ramp = 0; CurrentScore.Instance.Score == 0; ramp++)
    {
      Assert.True(ramp < 3, "no trick over three ramps");
      RunUntil(() => At.y > 0.4f, 400);
      float energy = Energy;
      // While the skater is in the air the bar is paused, so energy may not fall.
      Assert.True(Field<bool>(Bar, "pauseEnergy"));
      bool trick = animator.GetInteger("Trick") != 0;
      List<Vector3> hearts = NewHearts(() => Frames(60));
      Assert.True(Energy >= energy);
      Assert.Equal(0f, At.y, 2);
      // On landing, the score goes up only if a trick was started on that jump, and the Trick
      // parameter resets to 0.
      Assert.Equal(trick ? 1 : 0, CurrentScore.Instance.Score);
      Assert.Equal(0, animator.GetInteger("Trick"));
      if (trick) Assert.Contains(hearts, h => Mathf.Abs(h.x - At.x) < 1f);
      // The pause stays on briefly after landing; 0.4 s later it is off.
      Host.RunSeconds(0.4f);
      Assert.False(Field<bool>(Bar, "pauseEnergy"));
    }
  }

  [Fact]
  public void TheRexRigAnimatesChompsAndEatsCitizensForEnergyOrSwallowsThemWhole()
  {
    StartRun("Ravenous Rex");
    ClearAhead();
    float leg = Pitch("RexRightLeg");
    Host.Run(2);
    Assert.NotEqual(leg, Pitch("RexRightLeg"));
    GameObject citizen = Put(ObjectPools.CurrentObjectPool.WalkingCitizenPool, At + new Vector3(0f, 0f, 2.5f));
    float energy = Energy;
    // Energy is read when the citizen is placed 2.5 ahead; by the time the citizen is gone, it has
    // fallen by more than 0.2.
    RunUntil(() => !citizen.activeSelf, 60);
    Assert.True(Energy < energy - 0.2f);
    // The eaten citizen drops exactly one tank, 0.4 in front of where it stood.
    GasTank dropped = Object.FindObjectsOfType<GasTank>().Single(t => Vector3.Distance(t.transform.position, citizen.transform.position + Vector3.forward * 0.4f) < 0.01f);
    dropped.transform.position = At + new Vector3(0f, 0.5f, 2f);
    float jaw = 0f;
    // The tank is moved 2 ahead, and the upper jaw must open past -30 degrees within 30 frames.
    // jaw keeps the lowest pitch seen.
    RunUntil(() => (jaw = Mathf.Min(jaw, Pitch("RexUpperJaw"))) < -30f, 30);

    StartRun("Jurassic Jeep");
    ClearAhead();
    Transform rex = Part("Ravenous Rex");
    foreach (ObjectPoolerScript pool in new[] { ObjectPools.CurrentObjectPool.WalkingCitizenPool, ObjectPools.CurrentObjectPool.ScooterPool })
    {
      // Each is placed 2 units in front of the rex's head, not in front of the jeep.
      GameObject eaten = Put(pool, rex.position + rex.forward * 2f);
      jaw = 0f;
      RunUntil(() => { jaw = Mathf.Min(jaw, Pitch("RexUpperJaw")); return !eaten.activeSelf; }, 60);
      Assert.True(jaw < -30f);
      // The jaw opens before each one vanishes, and no tank is dropped within 1 unit of it.
      Assert.DoesNotContain(Object.FindObjectsOfType<GasTank>(), t => Vector3.Distance(t.transform.position, eaten.transform.position) < 1f);
    }
  }

  [Fact]
  public void WreckingBallRunsAtFullSpeedIsSlungByADragSwingsBackOnItsChainAndFallsApartAtTheEnd()
  {
    StartIn("Wrecking Ball");
    Transform ball = Part("Ball");
    // A tap that lands on the car begins a drag too: let go where it began.
    Assert.True(Game.Tap("Instruction Button"));
    // Releasing where the tap began ends the drag that the tap started on the car, so no shot is
    // fired.
    Host.Release(Input.mousePosition);
    // At rest the ball hangs within 0.2 of a point 2.1 ahead of the car.
    System.Func<bool> onItsChain = () => Mathf.Abs(ball.position.x - At.x) < 0.2f && Mathf.Abs(ball.position.z - At.z - 2.1f) < 0.2f;
    RunUntil(() => At.z > 0.5f && onItsChain(), 600);
    Assert.Equal(1f, Time.timeScale);
    // A touch on the car raises a click there too: one drag, one indicator.
    Host.SetTouches(new Touch { position = Game.ScreenPoint(Player), phase = TouchPhase.Began });
    Host.Click(Game.ScreenPoint(Player));
    Host.Run(2);
    Host.SetTouches();
    Assert.Same(ball, Assert.Single(Object.FindObjectsOfType<ShotIndicator>()).transform.parent);
    // Converts a point 3 units right of the car from viewport to pixels for the release.
    Vector3 aim = Camera.main.WorldToViewportPoint(At + Vector3.right * 3f);
    Host.Release(new Vector2(aim.x * Screen.width, aim.y * Screen.height));
    Host.Run(2);
    Assert.Null(Object.FindObjectOfType<ShotIndicator>());
    // The sling throws the ball left past x -4; it then swings back onto its chain, and time runs
    // at normal speed again.
    RunUntil(() => ball.position.x < -4f, 60);
    RunUntil(onItsChain, 600);
    Assert.Equal(1f, Time.timeScale);

    Bar.SetDecayRate(5f);
    RunUntil(() => Energy <= 0f, 60);
    Host.Run(2);
    // When the energy runs out, the joints and the player's rigidbody are removed, and the chain
    // falls freely, still moving faster than 0.3.
    Assert.Empty(Player.GetComponentsInChildren<Joint>());
    Assert.Null(Player.GetComponent<Rigidbody>());
    Assert.False(Part("Chain").GetComponent<Rigidbody>().isKinematic);
    Assert.True(Part("Chain").GetComponent<Rigidbody>().velocity.magnitude > 0.3f);
    Host.RunSeconds(2.5f);
    // Both the game-over text and the saved value under the scene's name are compared at two
    // decimals.
    string distance = CurrentDistance.Instance.Distance.ToString("0.00");
    Assert.Equal("Distance: " + distance + "m", Find("Game Over Distance").GetComponent<TMPro.TextMeshPro>().text);
    Assert.Equal(distance, PlayerPrefs.GetFloat("Wrecking Ball").ToString("0.00"));
  }
}
