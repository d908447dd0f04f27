/*
 * Plays runs of the Delivery Dude scene frame by frame and checks the game state after each step.
 * Static properties read the Player-tagged car's position and signed yaw, and cache the EnergyBar
 * the first time it is used. RunUntil is the base of the other helpers: SteerTo presses keys
 * inside its predicate, Deliver finds the next box and passes its x to SteerTo, and RunOutOfEnergy
 * raises the drain and waits for the game-over flag. Every test except the first begins with
 * StartRun, which opens the scene and gets the car moving.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>A run in the Delivery Dude scene: start, steering, deliveries, energy, crashes, hearts, game over, replay.</summary>
public class RunTests : GameTest
{
  static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
  static Vector3 At { get { return Player.transform.position; } }
  /// <summary>
  /// Euler y runs from 0 to 360, so any heading above 180 is folded to a negative value. For
  /// example, 345 becomes -15, which lets SteerTo and the asserts compare left and right turns on
  /// one signed scale.
  /// </summary>
  static float Yaw { get { float y = Player.transform.eulerAngles.y; return y > 180f ? y - 360f : y; } }
  static EnergyBar bar;
  /// <summary>
  /// Found once and then reused. The constructor and StartRun set it back to null, so a bar from an
  /// earlier scene load is not reused.
  /// </summary>
  static EnergyBar Bar { get { return bar != null ? bar : bar = Object.FindObjectOfType<EnergyBar>(); } }
  /// <summary>
  /// Only the x component is read as the energy level. Tests write it directly, for example with x
  /// = 0.5.
  /// </summary>
  static float Energy { get { return Field<Vector3>(Bar, "energy").x; } }
  static bool GameOver { get { return Field<bool>(Object.FindObjectOfType<UserInterfaceCamera>(), "isGameOver"); } }

  /// <summary>
  /// xUnit creates a new instance for each Fact, so this runs before every test.
  /// </summary>
  public RunTests() { bar = null; }

  /// <summary>Opens the scene and taps the instruction button; the car then crosses z = 0.</summary>
  void StartRun(bool signIn = false)
  {
    bar = null;
    StartIn("Delivery Dude");
    if (signIn) Assert.True(Game.Tap("Leaderboards Button") && Prime31.PlayGameServices.isSignedIn());
    Assert.True(Game.Tap("Instruction Button"));
    // The car waits at z = -6, so passing 0.5 shows that the tap took effect and the slow start is
    // over.
    RunUntil(() => At.z > 0.5f, 200);
  }

  static void RunUntil(System.Func<bool> done, int maxFrames)
  {
    // done is checked before each frame, so no frame runs if it already holds, and at most
    // maxFrames frames run. The assert calls it once more, so a predicate with side effects, such
    // as SteerTo's key handling, runs one extra time.
    for (int i = 0; i < maxFrames && !done(); i++) Host.Run(1);
    Assert.True(done(), "not reached within " + maxFrames + " frames");
  }

  /// <summary>Holds A or D as a player would to bring the car over to x, until done.</summary>
  static void SteerTo(float x, System.Func<bool> done, int maxFrames = 400)
  {
    RunUntil(() =>
    {
      // The target yaw grows by 12 degrees per unit of sideways gap and is capped at 35. From x 0,
      // a target at x 2 asks for 24 degrees; one at x 4 would ask for 48 and gets 35.
      float want = Mathf.Clamp((x - At.x) * 12f, -35f, 35f);
      // The 2-degree band on each side leaves both keys up once the yaw is near the target, so the
      // keys do not flip every frame.
      Host.SetKey(KeyCode.D, Yaw < want - 2f);
      Host.SetKey(KeyCode.A, Yaw > want + 2f);
      return done();
    }, maxFrames);
    Host.SetKey(KeyCode.D, false);
    Host.SetKey(KeyCode.A, false);
  }

  /// <summary>Waits for the next destination box ahead and drives into it.</summary>
  static DestinationBox Deliver()
  {
    int score = CurrentScore.Instance.Score;
    DestinationBox box = null;
    // Picks the nearest box more than 6 units ahead of the car, skipping nearer boxes and those
    // behind it. The search gives up after 400 frames.
    RunUntil(() => (box = Object.FindObjectsOfType<DestinationBox>().Where(b => b.transform.position.z > At.z + 6f).OrderBy(b => b.transform.position.z).FirstOrDefault()) != null, 400);
    SteerTo(box.transform.position.x, () => CurrentScore.Instance.Score > score);
    return box;
  }

  /// <summary>Lets the energy run out fast and waits for the game-over screen.</summary>
  static void RunOutOfEnergy()
  {
    // Raises the decay rate to 2. At the normal rate the bar loses about 0.1 per second, as the
    // energy test checks.
    Bar.SetDecayRate(2f);
    RunUntil(() => GameOver, 400);
  }

  [Fact]
  public void TapOnTheInstructionButtonStartsTheRun()
  {
    StartIn("Delivery Dude");
    Host.Run(30);
    Assert.Equal(-6f, At.z, 2);
    Assert.True(Player.GetComponent<BoxCollider>().isTrigger);
    Assert.True(Game.Tap("Instruction Button"));

    Assert.Equal(SpinMasterDJ.Song.Gameplay, SpinMasterDJ.Instance.CurrentSong);
    Assert.Equal("Delivery Dude Music", SpinMasterDJ.Instance.Gameplay.clip.name);
    Assert.Equal(0.15f, Time.timeScale);
    Assert.False(Player.GetComponent<BoxCollider>().isTrigger);
    int tanks = Object.FindObjectsOfType<GasTank>().Length;
    RunUntil(() => At.z > -0.2f, 200);
    // Near z = 0 the slow motion has ended and the background has faded out, but the bar is still
    // paused; two frames later it starts draining.
    Assert.True(Field<bool>(Bar, "pauseEnergy"));
    Assert.Equal(1f, Time.timeScale);
    Assert.True(Find("Background").GetComponent<Renderer>().material.color.a <= 0f);
    Host.Run(2);
    Assert.False(Field<bool>(Bar, "pauseEnergy"));
    Host.RunSeconds(2.5f);
    Assert.True(Object.FindObjectsOfType<GasTank>().Count(t => t.transform.position.z > At.z + 15f) > 0);
    Assert.Contains(Object.FindObjectsOfType<DestinationBox>(), b => b.transform.position.z > At.z);
    Assert.True(tanks >= 2);
  }

  [Fact]
  public void KeysAndTouchesSteerAndTheRoadEdgePushesBack()
  {
    StartRun();
    // Holding D for 30 frames turns the car to 15 degrees, and 15 frames of the left arrow bring
    // it back to 0. Touches at x 100 and x 1200 then steer left and back in the same way.
    Host.SetKey(KeyCode.D, true);
    Host.Run(30);
    Assert.Equal(15f, Yaw, 1);
    Host.SetKey(KeyCode.D, false);
    Host.SetKey(KeyCode.LeftArrow, true);
    Host.Run(15);
    Assert.Equal(0f, Yaw, 1);
    Host.SetKey(KeyCode.LeftArrow, false);
    Host.SetTouches(new Touch { position = new Vector2(100f, 300f), phase = TouchPhase.Stationary });
    Host.Run(30);
    Assert.Equal(-15f, Yaw, 1);
    Host.SetTouches(new Touch { position = new Vector2(1200f, 300f), phase = TouchPhase.Stationary });
    Host.Run(15);
    Host.SetTouches();
    Assert.Equal(0f, Yaw, 1);

    Renderer wall = Find("WallBoundary Right").GetComponent<Renderer>();
    ClearAhead();
    float energy = Energy;
    bool flashed = false;
    Host.SetKey(KeyCode.D, true);
    // The wall renderer is enabled only for a short flash, so flashed is OR-ed in on every frame,
    // and once more after release, instead of being read at the end. The loop stops once the wall
    // hit has taken more than 0.2 energy.
    RunUntil(() => { flashed |= wall.enabled; return Energy < energy - 0.2f; }, 300);
    Host.SetKey(KeyCode.D, false);
    Host.Run(2);
    flashed |= wall.enabled;
    Assert.Equal(4.7f, At.x, 1);
    Assert.Equal(0f, Yaw, 1);
    Assert.Equal(0.15f, Time.timeScale);
    Assert.True(flashed);
    Assert.NotEmpty(Find("OnCrashParticleEmitter").GetComponentsInChildren<ParticleSystem>());
  }

  [Fact]
  public void DrivingIntoADestinationBoxDeliversAndScores()
  {
    StartRun(true);
    DestinationBox box = Deliver();
    Assert.Equal(new[] { "ach_score_1" }, Prime31.PlayGameServices.UnlockedAchievements);
    float energy = Energy;
    // The car is drawn onto the box position, and energy does not drain while it stands there.
    RunUntil(() => Vector3.Distance(At, box.transform.position) < 0.01f, 120);
    Assert.Equal(energy, Energy);
    RunUntil(() => Find("Score Display").GetComponent<TextMeshPro>().text == "1", 60);
    Assert.True(Camera.main.orthographicSize < 5f);
    CitizenDelivery citizen = Object.FindObjectsOfType<CitizenDelivery>().Single(c => Vector3.Distance(c.transform.position, At) < 2f);
    float y = citizen.transform.position.y;
    Host.Run(5);
    Assert.NotEqual(y, citizen.transform.position.y);
    Assert.Contains(Object.FindObjectsOfType<Heart>(), h => Vector3.Distance(h.transform.position, citizen.transform.position) < 2f);
    RunUntil(() => At.z > box.transform.position.z + 2f, 120);
    Host.RunSeconds(1.5f);
    Assert.False(Field<bool>(Bar, "pauseEnergy"));
    Assert.Equal(1, CurrentScore.Instance.Score);
  }

  [Fact]
  public void EnergyDrainsATankRefillsItAndRunningOutEndsTheRun()
  {
    StartRun();
    ClearAhead();
    float energy = Energy;
    Host.RunSeconds(1f);
    // The normal drain is 0.09 to 0.11 per second.
    Assert.InRange(energy - Energy, 0.09f, 0.11f);
    Bar.SetDecayRate(2f);
    // With the bar empty, the car rolls 3 to 6 units over the next 1.2 seconds and then stands
    // still for 30 frames. Only after that is the game-over flag set and the camera turned
    // grayscale.
    RunUntil(() => Energy <= 0f, 60);
    float z = At.z;
    Host.RunSeconds(1.2f);
    Assert.InRange(At.z - z, 3f, 6f);
    z = At.z;
    Host.Run(30);
    Assert.Equal(z, At.z);
    Assert.False(GameOver);
    RunUntil(() => GameOver, 60);
    Assert.True(Camera.main.GetComponent<Grayscale>().enabled);

    // A tank caught while the car rolls out gives another life; the next one ahead refills the bar,
    // and a box out when the energy ran out takes deliveries again when put back on the street.
    StartRun();
    ClearAhead();
    GameObject stale = ObjectPools.CurrentObjectPool.DestinationBoxRight.GetPooledObject();
    stale.transform.position = At + new Vector3(3f, 0.2f, 30f);
    stale.SetActive(true);
    Bar.SetDecayRate(2f);
    RunUntil(() => Energy <= 0f, 60);
    stale.SetActive(false);
    // The drain is slowed to 0.02 so that the energy from a tank placed 2.5 units ahead lifts the
    // bar above zero while the car is still rolling.
    Bar.SetDecayRate(0.02f);
    GameObject spare = ObjectPools.CurrentObjectPool.EnergyPool.GetPooledObject();
    spare.transform.position = At + new Vector3(0f, 0.5f, 2.5f);
    spare.SetActive(true);
    RunUntil(() => Energy > 0f, 30);
    // Enough energy that a crash on the way does not wreck the car, and no tank before the next one.
    Host.SetField(Bar, "energy", new Vector3(0.5f, 1f, 1f));
    Host.RunSeconds(2.5f);
    Assert.False(GameOver);
    z = At.z;
    Host.Run(30);
    Assert.True(At.z > z + 4f);
    ClearAhead();
    Host.SetField(Bar, "energy", new Vector3(0.5f, 1f, 1f));
    GasTank tank = null;
    RunUntil(() => (tank = Object.FindObjectsOfType<GasTank>().Where(t => t.transform.position.z > At.z + 12f).OrderBy(t => t.transform.position.z).FirstOrDefault()) != null, 120);
    // A tank counts as caught when it is parented to the bar. Until then, energy is re-read every
    // frame, so it holds the level just before pickup, and the gain must be 0.15 to 0.2.
    SteerTo(tank.transform.position.x, () => { bool got = tank.transform.parent == Bar.transform; if (!got) energy = Energy; return got; });
    Assert.InRange(Energy - energy, 0.15f, 0.2f);
    // The earlier box is deactivated, moved 4 units ahead in the car's lane and reactivated. The
    // car must then stop, so isDriving goes false, as it does after a delivery.
    stale.SetActive(false);
    stale.transform.position = new Vector3(At.x, 0.2f, At.z + 4f);
    stale.SetActive(true);
    RunUntil(() => !Field<bool>(Player.GetComponent<Player>(), "isDriving"), 60);
  }

  [Fact]
  public void CrashesCostEnergyAndACrashThatEmptiesTheBarWrecksTheCar()
  {
    StartRun();
    Host.RunSeconds(1.5f);
    // Crashes repeat until the car loses its Animator, and more than four crashes fail the test.
    for (int crash = 1; Player.GetComponent<Animator>() != null; crash++)
    {
      Assert.True(crash <= 4, "the car was not wrecked");
      ClearAhead();
      float energy = Energy;
      GameObject scooter = ObjectPools.CurrentObjectPool.ScooterPool.GetPooledObject();
      scooter.transform.position = At + new Vector3(-1f, 0f, 3f);
      scooter.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
      scooter.SetActive(true);
      Material flash = Field<Material>(scooter.GetComponent<Scooter>(), "CrashFlash");
      RunUntil(() => Field<bool>(scooter.GetComponent<Scooter>(), "crashed"), 40);
      // The wrecking crash leaves the loop early, so the per-crash energy cost, slow motion and
      // flash checks apply only to crashes the car survives.
      if (Field<bool>(Player.GetComponent<Player>(), "isWrecked")) break;
      Assert.InRange(energy - Energy, 0.25f, 0.3f);
      Assert.Equal(0.15f, Time.timeScale);
      Assert.Same(flash, scooter.GetComponent<Renderer>().material);
      Assert.True(scooter.GetComponent<Rigidbody>().velocity.magnitude > 1f);
      Host.RunSeconds(0.5f);
    }
    Assert.Equal(0f, Energy);
    Host.Run(2);
    Assert.False(Player.GetComponent<Rigidbody>().isKinematic);
    Assert.Null(GameObject.Find("EnergyBar"));
    Assert.True(Find("CameraRig").GetComponent<AutoCam>().rotationClamped);
    RunUntil(() => GameOver, 200);
  }

  [Fact]
  public void HeartsChainMergeAtTheThirtyFirstAndFlyIntoTheTotal()
  {
    StartRun();
    Heart[] hearts = new Heart[31];
    for (int i = 0; i < hearts.Length; i++)
    {
      GameObject heart = ObjectPools.CurrentObjectPool.HeartPool.GetPooledObject();
      heart.transform.position = At + new Vector3(3f, 1f, 0f);
      heart.SetActive(true);
      hearts[i] = heart.GetComponent<Heart>();
      Host.Run(2);
    }
    // The first heart heads for the Heart Tail, and the second heads for the first heart's
    // NewHeartTail.
    Assert.Same(Find("Heart Tail").transform, Field<Transform>(hearts[0], "destination"));
    Assert.Same(Field<GameObject>(hearts[0], "NewHeartTail").transform, Field<Transform>(hearts[1], "destination"));
    float y = hearts[30].transform.position.y;
    Host.RunSeconds(1.2f);
    Assert.True(hearts[30].transform.position.y > y);
    Assert.Same(hearts[0].transform, ScoreDisplay.Instance.transform.parent);
    Host.RunSeconds(1f);
    Assert.Equal(2f, hearts[0].transform.localScale.x, 1);
    Host.RunSeconds(2.5f);
    Assert.Equal(new[] { hearts[0] }, Object.FindObjectsOfType<Heart>());

    RunOutOfEnergy();
    Assert.Equal(31, PlayerPrefs.GetInt("TotalHearts"));
    Assert.Equal(SceneContext.UILayer, hearts[0].gameObject.layer);
    RunUntil(() => !hearts[0].gameObject.activeSelf, 300);
    Assert.Same(Find("Game Over Heart Destination").transform, hearts[0].transform.parent);
  }

  [Fact]
  public void GameOverShowsTheRunSavesTheBestAndSubmitsTheScoreOnce()
  {
    StartRun(true);
    Deliver();
    RunUntil(() => !Field<bool>(Player.GetComponent<Player>(), "isDriving"), 60);
    RunUntil(() => Field<bool>(Player.GetComponent<Player>(), "isDriving"), 200);
    ClearAhead();
    // The static event is counted through the game over and one more second, so a second raise
    // would show. The handler is removed in finally so it does not outlive the test.
    int raised = 0;
    UserInterfaceCamera.DefaultAction count = () => raised++;
    UserInterfaceCamera.OnActivateGameOverScreen += count;
    try
    {
      RunOutOfEnergy();
      Host.RunSeconds(1f);
      Assert.Equal(1, raised);
    }
    finally { UserInterfaceCamera.OnActivateGameOverScreen -= count; }
    Assert.Equal("Deliveries: 1", Find("Game Over Deliveries").GetComponent<TextMeshPro>().text);
    Assert.Equal("Best Score: 1", Find("Game Over Best Score").GetComponent<TextMeshPro>().text);
    Assert.Equal(1, PlayerPrefs.GetInt("Delivery Dude"));
    Assert.Contains("PlayGameServices: submitted 1 to Delivery Dude (best 1)", Host.Printed);
  }

  [Fact]
  public void RestartReloadsTheSceneAndTheReplayStartsAtOnce()
  {
    StartRun();
    RunOutOfEnergy();
    GameObject old = Player;
    Assert.True(Game.Tap("Restart Button"));
    Host.RunSeconds(0.5f);
    // old == null uses Unity's overloaded equality, which is true for a destroyed object. The C#
    // reference itself is still set, so Assert.Null would not pass.
    Assert.True(old == null);
    Assert.Equal("Delivery Dude", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    Assert.False(Player.GetComponent<BoxCollider>().isTrigger);
    RunUntil(() => At.z > 0f, 200);
    Assert.Equal(SpinMasterDJ.Song.Gameplay, SpinMasterDJ.Instance.CurrentSong);
  }
}
