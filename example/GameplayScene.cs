// The gameplay core of every character scene: the player, main camera, energy bar, run start, scores,
// sound effects, the pools the run draws from, the spawners and the road edges.
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;

public static class GameplayScene
{
  public static void Build(SceneContext ctx)
  {
    // This one material is passed to BuildPools as every pooled scooter's CrashFlash.
    Material flash = Art.Material("Crash Flash", 1f, 1f, 1f);
    Art.Add<AudioManager>(Art.Object("AudioManager"));
    Art.Add<StartGame>(Art.Object("StartGame"), "GameplayMusic", Art.Clip(ctx.Character.Name + " Music", 120f));
    // BuildPools sets ctx.Pools and ctx.ObjectPools, and BuildPlayer sets ctx.Player,
    // ctx.PlayerScript and ctx.EnergyBar; the character scenes in Characters read all five of
    // these.
    BuildPools(ctx, flash);
    BuildPlayer(ctx);
    BuildScores(ctx);

    // The character scenes find this object and GasTankSpawner by name with GameObject.Find and
    // deactivate them, so renaming either one breaks those scenes.
    GameObject boxSpawner = Art.Object("DestinationBoxSpawner");
    Art.Box(boxSpawner, 1f, 1f, 1f, true);
    Art.Add<DestinationBoxSpawner>(boxSpawner);
    GameObject tankSpawner = Art.Object("GasTankSpawner");
    Art.Box(tankSpawner, 1f, 1f, 1f, true);
    Art.Add<GasTankSpawner>(tankSpawner, "heightOffset", 0.5f, "initialSpawnRate", 1f, "spawnRateIncrease", 0.04f);
    foreach (int side in new[] { -1, 1 })
    {
      // Walls stand at x = ±5.9, centred at z 4900 and 10000 long, so they cover z from -100 to
      // 9900; the mesh is kept but not drawn.
      GameObject wall = Art.Object(side < 0 ? "WallBoundary Left" : "WallBoundary Right", null, side * 5.9f, 0f, 4900f);
      Art.Visual(wall, 1f, 2f, 10000f).enabled = false;
      Art.Box(wall, 1f, 2f, 10000f, true, 1f);
      Art.Add<WallBoundary>(wall);
    }
  }

  /// <summary>The car: its body collider and rigidbody, the delivery animator, and what rides along with it
  /// (camera rig, energy bar, trail and crash particles, scooter spawners ahead).</summary>
  static void BuildPlayer(SceneContext ctx)
  {
    // The player starts 6 units behind the origin, and ctx.Player is set in the same statement.
    GameObject p = ctx.Player = Art.Object("Player", null, 0f, 0f, -6f);
    p.tag = "Player";
    p.layer = SceneContext.PlayerLayer;
    Rigidbody rb = p.AddComponent<Rigidbody>();
    rb.isKinematic = true;
    // The body is a trigger box, 1.2 by 1 by 2, raised 0.5; it is handed to the player script as
    // mainBodyCollider.
    BoxCollider body = Art.Box(p, 1.2f, 1f, 2f, true, 0.5f);
    Animator animator = p.AddComponent<Animator>();
    foreach (string side in new[] { "Left", "Right" })
    {
      // Both delivery clips fire DeliveredGood at 0.4 and FinishDelivery at 1, in that order.
      animator.AddEvent("DeliverGoods" + side, "DeliveredGood", 0.4f);
      animator.AddEvent("DeliverGoods" + side, "FinishDelivery", 1f);
    }
    // The component type comes from the character entry and is cast to Player, which requires that
    // type to derive from Player.
    ctx.PlayerScript = (Player)p.AddComponent(ctx.Character.PlayerType);
    Art.Set(ctx.PlayerScript, "mainBodyCollider", body, "GroundLayerMask", 1 << SceneContext.GroundLayer,
      "OnHitBoundaryAudioClip", Art.Clip("Hit Boundary"));

    // Characters.Chased finds this child by the name "Body" and takes its Renderer.
    GameObject model = Art.Object("Body", p.transform);
    Art.Visual(model, 1.2f, 1f, 2f);
    Art.Add<PlayerInvincibleEffect>(model, "InvincibleMaterial", Art.Material("Invincible", 1f, 1f, 0.4f));
    GameObject trail = Art.Object("PlayerParticles", p.transform, 0f, 0.2f, -1f);
    ParticleSystem trailSystem = trail.AddComponent<ParticleSystem>();
    trailSystem.loop = true;
    trailSystem.Play();
    Art.Add<PlayerParticles>(trail);
    Art.Add<OnCrashParticleEmitter>(Art.Object("OnCrashParticleEmitter", p.transform, 0f, 0.5f, 1f), "Particles", Particles("CrashParticles"));

    GameObject rig = Art.Object("CameraRig", p.transform);
    // Art.Object copies the parent's layer, so the rig would be on the player layer; it is reset
    // to Default before its children are created, so the pivot and camera inherit Default too.
    rig.layer = 0;
    Art.Add<AutoCam>(rig);
    Art.Add<AutoCamClamp>(rig);
    GameObject pivot = Art.Object("CameraPivot", rig.transform, 0f, 0f, 2f);
    Art.Add<CameraPivot>(pivot, "RotateDuringGameplay", false);
    GameObject cam = Art.Object("Main Camera", pivot.transform, 0f, 10f, -8f);
    cam.tag = "MainCamera";
    // The camera sits 10 up and 8 back from the pivot, pitched down 50 degrees.
    cam.transform.localEulerAngles = new Vector3(50f, 0f, 0f);
    cam.AddComponent<Camera>().orthographicSize = 6f;
    Art.Add<CameraAspectRatio>(cam);
    // It starts disabled; Game.State reports "grayscale" only while it is enabled.
    cam.AddComponent<Grayscale>().enabled = false;
    Art.Add<CameraEffects>(cam);
    GameObject background = Art.Object("Background", cam.transform, 0f, 0f, 2f);
    Art.Visual(background, 40f, 25f, 0.01f);
    Art.Add<BackgroundFadeOut>(background);

    GameObject barHolder = Art.Object("EnergyBarUI", p.transform, 0f, 2.2f, 0f);
    // Reset for the same reason as the camera rig, before the bar child is created, so the bar
    // inherits Default.
    barHolder.layer = 0;
    // Rampage characters fetch this object's EnergyBar through ctx.EnergyBar and override its
    // energy rates.
    GameObject bar = ctx.EnergyBar = Art.Object("EnergyBar", barHolder.transform);
    bar.tag = "EnergyBar";
    Art.Visual(bar, 2f, 0.2f, 0.2f);
    Art.Add<EnergyBarUI>(barHolder);
    // The bar's colour runs from red to green.
    Art.Add<EnergyBar>(bar, "decayRate", 0.1f, "energyDecrease", 0.25f, "energyIncrease", 0.2f,
      "FuelOutAudioClip", Art.Clip("Fuel Out"), "FuelInAudioClip", Art.Clip("Fuel In"), "energyColor", Art.Gradient(Color.red, new Color(0.2f, 0.9f, 0.2f, 1f)));

    // Scooters cross the street far ahead of the car, out of the camera's view.
    foreach (int side in new[] { -1, 1 })
    {
      // The left spawner is at x -11.5, z 60 and the right at x 11.5, z 75, both relative to the
      // player. The yaw of -side*90 gives +90 on the left and -90 on the right, so each faces
      // across the street.
      GameObject spawner = Art.Object(side < 0 ? "ScooterSpawner Left" : "ScooterSpawner Right", p.transform, side * 11.5f, 0f, side < 0 ? 60f : 75f);
      spawner.layer = 0;
      spawner.transform.localEulerAngles = new Vector3(0f, -side * 90f, 0f);
      Art.Box(spawner, 1.5f, 1f, 1.5f, true, 0.5f);
      Art.Add<ScooterSpawner>(spawner, "maxScooters", 25, "SpawnOnlyWhenNotVisible", true);
    }
  }

  /// <summary>Distance characters count metres (CurrentDistance, BestDistanceTravelled texts), the others
  /// deliveries (CurrentScore, BestScore); each is found by its object's name.</summary>
  static void BuildScores(SceneContext ctx)
  {
    // Distance texts go on the UI layer with a TextMeshPro, so Game.State prints them and
    // ScreenPoint projects them with the UI camera.
    if (ctx.Character.Distance)
    {
      foreach (string name in new[] { "CurrentDistance", "BestDistanceTravelled" })
      {
        GameObject text = Art.Object(name);
        text.layer = SceneContext.UILayer;
        Art.Text(text);
        if (name == "CurrentDistance") Art.Add<CurrentDistance>(text); else Art.Add<BestDistanceTravelled>(text);
      }
    }
    else
    {
      Art.Add<CurrentScore>(Art.Object("CurrentScore"));
      Art.Add<BestScore>(Art.Object("BestScore"));
    }
  }

  static void BuildPools(SceneContext ctx, Material flash)
  {
    GameObject pools = ctx.Pools = Art.Object("ObjectPools");
    // The scooters' ray checks see obstacles, traffic and the player.
    int traffic = (1 << SceneContext.ObstacleLayer) | (1 << SceneContext.TrafficLayer) | (1 << SceneContext.PlayerLayer);

    GameObject heart = Prefab("Heart");
    // The tail sits 0.6 behind the heart.
    GameObject tail = Art.Object("NewHeartTail", heart.transform, 0f, 0f, -0.6f);
    Art.Visual(heart, 0.5f, 0.5f, 0.2f);
    Art.Add<Heart>(heart, "NewHeartTail", tail);

    GameObject tank = Prefab("GasTank");
    Art.Visual(tank, 0.6f, 0.8f, 0.6f);
    // The pickup trigger (1 by 1.2 by 1) is larger than the visible tank (0.6 by 0.8 by 0.6).
    Art.Box(tank, 1f, 1.2f, 1f, true, 0.4f);
    Art.Add<GasTank>(tank, "EnergyPop", Particles("EnergyPop"));

    GameObject source = Prefab("AudioSource");
    source.AddComponent<AudioSource>();
    Art.Add<AudioSourceInstance>(source);

    GameObject citizen = Prefab("DeliveryCitizen");
    Art.Visual(citizen, 0.5f, 1.6f, 0.5f);
    Art.Add<CitizenDelivery>(citizen);

    GameObject scooter = Prefab("Scooter");
    scooter.tag = "Scooter";
    scooter.layer = SceneContext.TrafficLayer;
    GameObject driver = Art.Object("Driver", scooter.transform, 0f, 0.4f, 0f);
    GameObject passenger = Art.Object("Passenger", scooter.transform, 0f, 0.4f, -0.45f);
    // They inherited the traffic layer from the scooter, which was set at creation, so they are
    // put back on Default.
    driver.layer = passenger.layer = 0;
    Art.Visual(scooter, 0.5f, 0.8f, 1.4f);
    Art.Add<ScooterSelector>(scooter, "ScooterMeshes", Art.Meshes("Scooter", 3, 0.8f));
    scooter.AddComponent<Rigidbody>();
    Art.Box(scooter, 0.6f, 1f, 1.4f, false, 0.5f);
    Art.Add<Scooter>(scooter, "RaycastLayerMask", traffic, "CrashFlash", flash, "OnCrashAudioClip", Art.Clip("Scooter Crash"));
    Art.Add<DriverSelector>(driver);
    Art.Add<PassengerSelector>(passenger);

    Transform t = pools.transform;
    // Art.Pool copies each prefab under ObjectPools: 40 hearts, 12 tanks, 12 audio sources, 5
    // boxes per side, and 8 each of citizens, scooters and both riders. The prefabs themselves
    // stay outside the pool.
    ctx.ObjectPools = Art.Add<ObjectPools>(pools,
      "heartPool", Art.Pool(t, heart, 40), "energyPool", Art.Pool(t, tank, 12), "audioSourcePool", Art.Pool(t, source, 12),
      "destinationBoxLeft", Art.Pool(t, DestinationBox("DestinationBoxLeft", -1), 5),
      "destinationBoxRight", Art.Pool(t, DestinationBox("DestinationBoxRight", 1), 5),
      "deliveryCitizenPool", Art.Pool(t, citizen, 8), "scooterPool", Art.Pool(t, scooter, 8),
      "ridingCitizenPool", Art.Pool(t, Rider("RidingCitizen"), 8), "passengerCitizenPool", Art.Pool(t, Rider("PassengerCitizen"), 8));
  }

  /// <summary>A delivery stop at the curb: trigger box, bobbing arrow, particles, and the citizen who receives it
  /// on the sidewalk beside it (side -1 left, 1 right).</summary>
  static GameObject DestinationBox(string name, int side)
  {
    GameObject box = Prefab(name);
    GameObject arrow = Art.Object("DestinationArrow", box.transform, 0f, 1.5f, 0f);
    GameObject emitter = Art.Object("Emitter", box.transform);
    // The citizen stands 1.3 units toward the curb side; the yaw of -side*90 (+90 on the left, -90
    // on the right) turns it to face the box.
    GameObject spawn = Art.Object("SpawnDeliveryCitizen", box.transform, side * 1.3f, 0f, 0f);
    // The car stops at the box's own height (0.2), so it parks on a pad its ground ray finds.
    GameObject pad = Art.Object("Pad", box.transform);
    pad.layer = SceneContext.GroundLayer;
    // The pad spans from 0.2 below the box's origin up to the origin itself.
    Art.Box(pad, 2f, 0.2f, 2f, false, -0.1f);
    spawn.transform.localEulerAngles = new Vector3(0f, -side * 90f, 0f);
    Art.Visual(box, 2f, 0.3f, 2f);
    // The trigger fills the space from the box's base up to 1 unit above it, 2 by 2 wide.
    Art.Box(box, 2f, 1f, 2f, true, 0.5f);
    // This renderer is shared by DestinationBox and ArrowTrigger.
    Renderer arrowRenderer = Art.Visual(arrow, 0.6f, 0.6f, 0.2f);
    Art.Add<DestinationArrow>(arrow);
    ParticleSystem particles = emitter.AddComponent<ParticleSystem>();
    particles.loop = true;
    Art.Add<DestinationBox>(box, "arrowRenderer", arrowRenderer, "emitter", particles, "DropZone", Art.Clip("Drop Zone"));
    Art.Add<ArrowTrigger>(box, "arrowRenderer", arrowRenderer);
    Art.Add<SpawnDeliveryCitizen>(spawn);
    return box;
  }

  static GameObject Rider(string name)
  {
    GameObject rider = Prefab(name);
    Art.Visual(rider, 0.4f, 1f, 0.4f);
    // A kinematic body paired with a trigger box.
    rider.AddComponent<Rigidbody>().isKinematic = true;
    Art.Box(rider, 0.4f, 1f, 0.4f, true, 0.5f);
    Art.Add<RidingCitizen>(rider);
    return rider;
  }

  /// <summary>A one-shot particle effect that removes itself (instantiated live, so the prefab stays active).</summary>
  static GameObject Particles(string name)
  {
    GameObject fx = Host.Prefab(name);
    // The effect lasts 0.5 and is removed by DestroyParticle.
    fx.AddComponent<ParticleSystem>().duration = 0.5f;
    Art.Add<DestroyParticle>(fx);
    return fx;
  }

  /// <summary>Pooled prefabs are saved inactive, so their copies wake only when the game takes them.</summary>
  static GameObject Prefab(string name)
  {
    GameObject go = Host.Prefab(name);
    // Instantiate copies the inactive state, so every copy Art.Pool makes from this prefab also
    // starts inactive.
    go.SetActive(false);
    return go;
  }
}
