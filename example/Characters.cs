// The twenty character scenes, in the order the leaderboards list them: the player class, the score kind and the
// parts each scene adds to the gameplay core, the street and the interface. Shared parts are shared.
using System;
using System.Reflection;
using UnityEngine;

public static class Characters
{
  const int TouchPlaneLayer = 12;

  public static readonly Character[] All =
  {
    new Character { Name = "Delivery Dude" },
    new Character { Name = "Gamer Girl" },
    new Character { Name = "Tacky Tourist", PlayerType = typeof(TackyTourist), Extras = Tourist },
    new Character { Name = "Cute Couple", PlayerType = typeof(CuteCouple) },
    new Character { Name = "Tardy Taxi", PlayerType = typeof(Taxi), Objective = "Passengers:", Extras = ctx => Passengers(ctx, typeof(CitizenTaxi)) },
    new Character { Name = "Awkward Ambulance", Objective = "Passengers:", Extras = Ambulance },
    new Character { Name = "Busy Bus", Objective = "Passengers:", Extras = ctx => Passengers(ctx, typeof(CitizenBus)) },
    new Character { Name = "Cyclo Chimp", Objective = "Passengers:", Extras = Cyclo },
    new Character { Name = "Persistent Police", Objective = "Hits:", Extras = ctx => { Siren(ctx.Player); RobbersCar("Robbers Car"); } },
    new Character { Name = "Ravenous Rex", Objective = "Hits:", Extras = Rex },
    new Character { Name = "Slick Skater", PlayerType = typeof(SlickSkater), Objective = "Tricks:", Extras = Ramps },
    new Character { Name = "Wicked Wheelchair", Extras = ctx => Wheels<CycloWheel>(ctx.Player, 360f) },
    new Character { Name = "Grumpy Goat", PlayerType = typeof(GrumpyGoat), Distance = true, Extras = Goat },
    new Character { Name = "Rude Rhino", PlayerType = typeof(RudeRhino), Distance = true, Extras = Rhino },
    new Character { Name = "Wrecking Ball", PlayerType = typeof(WreckingBallPlayer), Distance = true, Extras = Ball },
    new Character { Name = "Crazy Cyclist", PlayerType = typeof(CrazyCyclist), Distance = true, Extras = Cyclist },
    new Character { Name = "Cozy Cart", PlayerType = typeof(CrazyCyclist), Distance = true, Extras = Cyclist },
    new Character { Name = "Paranoid Patient", PlayerType = typeof(ParanoidPatient), Distance = true, Extras = Patient },
    new Character { Name = "Reckless Robbers", PlayerType = typeof(PlayerRobbers), Distance = true, Extras = ctx => Chased(ctx, Siren(Chaser("Police Car"))) },
    new Character { Name = "Jurassic Jeep", PlayerType = typeof(PlayerRobbers), Distance = true, Extras = Jeep },
  };

  // ---- delivery characters
  static void Tourist(SceneContext ctx)
  {
    Swap<CitizenDestination>(ctx.ObjectPools.DeliveryCitizenPool, typeof(TouristAttraction));
    Art.Set(ctx.PlayerScript, "Tourist", Part(ctx.Player, "Tourist", 0f, 1f, -0.4f, 0.5f, 0.9f, 0.4f).transform);
  }

  /// <summary>The citizens at the stops ride along from one delivery to the next.</summary>
  static void Passengers(SceneContext ctx, Type citizen) { Swap<CitizenDestination>(ctx.ObjectPools.DeliveryCitizenPool, citizen); }

  static void Ambulance(SceneContext ctx)
  {
    Passengers(ctx, typeof(CitizenAmbulance));
    Part(ctx.Player, "Stretcher", 0f, 0.6f, -0.5f, 0.7f, 0.1f, 1.4f).tag = "Stretcher";
  }

  static void Cyclo(SceneContext ctx)
  {
    Passengers(ctx, typeof(CitizenCyclo));
    Wheels<CycloWheel>(ctx.Player, 360f);
    GameObject chimp = Art.Object("Chimp", ctx.Player.transform, 0f, 0.6f, -0.6f);
    var frames = new GameObject[3];
    for (int i = 0; i < frames.Length; i++) (frames[i] = Part(chimp, "Chimp Pedal " + i, 0f, 0.1f * i, 0f, 0.5f, 0.8f, 0.4f)).SetActive(false);
    Art.Add<ModelAnimation>(chimp, "AnimationFrames", frames, "FrameDuration", 0.1f);
  }

  static void Ramps(SceneContext ctx)
  {
    GameObject ramp = Host.Prefab("Ramp");
    ramp.SetActive(false);
    ramp.layer = SceneContext.GroundLayer;
    GameObject slope = Part(ramp, "Slope", 0f, 0f, 0f, 2f, 0.25f, 2f);
    slope.transform.localEulerAngles = new Vector3(-10f, 0f, 0f);
    GameObject lip = Part(ramp, "Lip", 0f, 0f, 1.15f, 2f, 0.25f, 0.3f);
    lip.tag = "Jump";
    Art.Box(slope, 2f, 0.25f, 2f, false, 0.125f);
    Art.Box(lip, 2f, 0.25f, 0.3f, false, 0.125f);
    // Brushing a side turns the skater away from the ramp.
    foreach (int side in new[] { -1, 1 })
      Art.Add<RampTrigger>(Art.Box(Art.Object("RampTrigger", ramp.transform, side * 1.15f, 0f, 0.15f), 0.3f, 1f, 2.3f, true, 0.5f).gameObject, "Hit", Art.Clip("Ramp Hit"));
    Art.Add<Ramp>(ramp);
    ObjectPoolerScript pool = Art.Pool(ctx.Pools.transform, ramp, 4);
    foreach (StreetBlock block in ctx.Street.GetComponentsInChildren<StreetBlock>())
      Art.Add<PooledObjectSpawner>(Art.Object("Ramp Spawner", block.transform, 0f, 0f, 6f), "PooledObjects", pool);
    Art.Set(ctx.PlayerScript, "DeliveryAudioClip", Art.Clip("Skate Pop"));
    NoStops();
    // The trick clips end in ResetAnimation.
    ctx.Player.GetComponent<Animator>().AddEvent("Trick", "ResetAnimation", 0.6f);
  }

  // ---- chases
  /// <summary>A car driven by the computer ahead of the player that the player scores on.</summary>
  static GameObject RobbersCar(string name)
  {
    NoStops();
    return Car<Robbers>(name, 2f, "MaxSpeed", 12f, "MinSpeed", 8f, "IncreaseSpeedDistance", 2f, "DecreaseSpeedDistance", 8f,
      "CrashFlash", Flash(), "playerHitAudioClip", Art.Clip("Robbers Hit")).gameObject;
  }

  /// <summary>A chaser behind the player: it closes in and, once the run is over, drives up to the player.</summary>
  static GameObject Chaser(string name)
  {
    return Car<Police>(name, -10f, "MaxSpeed", 13f, "MinSpeed", 9f, "IncreaseSpeedDistance", -1f, "DecreaseSpeedDistance", 0f).gameObject;
  }

  static T Car<T>(string name, float z, params object[] fields) where T : AIDriver
  {
    GameObject car = Art.Object(name, null, 0f, 0f, z);
    car.layer = SceneContext.TrafficLayer;
    Art.Visual(car, 1.2f, 1f, 2f);
    Art.Box(car, 1.2f, 1f, 2f, true, 0.5f);
    T driver = Art.Add<T>(car, fields);
    Art.Set(driver, "ObstaclesLayerMask", (LayerMask)((1 << SceneContext.ObstacleLayer) | (1 << SceneContext.TrafficLayer)));
    return driver;
  }

  static GameObject Siren(GameObject car)
  {
    Art.Add<PoliceLight>(Part(car, "Police Light", 0f, 1f, 0f, 0.6f, 0.15f, 0.3f), "LitMaterial", Art.Material("Police Light Lit", 0.2f, 0.4f, 1f));
    return car;
  }

  static void Chased(SceneContext ctx, GameObject chaser)
  {
    NoStops();
    Art.Set(ctx.PlayerScript, "PoliceCollider", chaser.GetComponent<Collider>(), "myRenderers", new[] { ctx.Player.transform.Find("Body").GetComponent<Renderer>() },
      "CrashFlash", Flash(), "HeartAudioClip", Art.Clip("Heart"));
  }

  static void Rex(SceneContext ctx)
  {
    Citizens(ctx, typeof(RexCitizenMovement), typeof(RexScooter));
    Rig(ctx.Player, RobbersCar("Jurassic Jeep"));
  }

  static void Jeep(SceneContext ctx)
  {
    Citizens(ctx, typeof(JeepCitizenMovement), typeof(JeepScooter));
    GameObject rex = Chaser("Ravenous Rex");
    rex.tag = "RavenousRex";
    Rig(rex, ctx.Player);
    Chased(ctx, rex);
  }

  /// <summary>The rex's bones, animated by how near it is to the jeep.</summary>
  static void Rig(GameObject rex, GameObject jeep)
  {
    GameObject body = Part(rex, "RexBody", 0f, 1.2f, 0f, 1f, 1f, 1.6f);
    GameObject head = Part(body, "RexHead", 0f, 0.6f, 1f, 0.7f, 0.5f, 0.9f);
    GameObject jaw = Part(head, "RexUpperJaw", 0f, 0.2f, 0.3f, 0.6f, 0.2f, 0.7f);
    GameObject tail = Part(body, "RexTail", 0f, 0.2f, -1f, 0.4f, 0.4f, 1.6f);
    GameObject left = Part(rex, "RexLeftLeg", -0.35f, 1f, 0f, 0.3f, 1f, 0.3f), right = Part(rex, "RexRightLeg", 0.35f, 1f, 0f, 0.3f, 1f, 0.3f);
    Art.Add<RavenouseRexAnimation>(rex, "RexBody", body.transform, "RexUpperJaw", jaw.transform, "RexHead", head.transform, "RexTail", tail.transform,
      "RexLeftLeg", left.transform, "RexRightLeg", right.transform, "JurassicJeep", jeep);
  }

  static void Citizens(SceneContext ctx, Type walker, Type scooter)
  {
    Swap<CitizenMovement>(ctx.ObjectPools.WalkingCitizenPool, walker);
    Swap<Scooter>(ctx.ObjectPools.ScooterPool, scooter);
  }

  // ---- rampage: bashing fills the bar and the road edge drains it, so these scenes have no gas tanks
  static void Rampage(SceneContext ctx)
  {
    EnergyBar bar = ctx.EnergyBar.GetComponent<EnergyBar>();
    Art.Set(bar, "energyDecrease", -0.1f, "energyIncrease", -0.1f);
    GameObject.Find("GasTankSpawner").SetActive(false);
    NoStops();
    Art.Set(ctx.PlayerScript, "SpeedIncrease", 0.5f, "MaxSpeed", 20f, "DecayIncrease", 0.02f, "myEnergyBar", bar, "HeartAudioClip", Art.Clip("Heart"));
    GameObject pop = Host.Prefab("EnergyPop");
    pop.AddComponent<ParticleSystem>().duration = 0.5f;
    Art.Add<DestroyParticle>(pop);
    Art.Add<PlayerRampageBashParticles>(ctx.Player, "EnergyPop", pop);
  }

  static void Goat(SceneContext ctx)
  {
    Rampage(ctx);
    // The goat's own mesh is the flipbook.
    Art.Visual(ctx.Player, 1f, 1.2f, 1.6f);
    Art.Set(ctx.PlayerScript, "AnimationFrames", Art.Meshes("Goat Run", 4, 1.2f), "GoatScream", Art.Clip("Goat Scream"));
    GameObject head = Part(ctx.Player, "GoatHead", 0f, 0.9f, 1f, 0.5f, 0.5f, 0.6f);
    Art.Add<GoatHead>(head, "GoatHeadMesh", head.GetComponent<MeshFilter>().sharedMesh, "GoatBashMesh", Art.Mesh("Goat Bash", 0.5f, 0.5f, 0.8f));
  }

  static void Rhino(SceneContext ctx)
  {
    Rampage(ctx);
    Func<string, float, float, Transform> leg = (name, x, z) => Part(ctx.Player, name, x, 0.5f, z, 0.3f, 0.5f, 0.3f).transform;
    Art.Set(ctx.PlayerScript, "RhinoGrunt", Art.Clip("Rhino Grunt"), "FRLeg", leg("FRLeg", 0.4f, 0.7f), "FLLeg", leg("FLLeg", -0.4f, 0.7f),
      "RRLeg", leg("RRLeg", 0.4f, -0.7f), "RLLeg", leg("RLLeg", -0.4f, -0.7f));
  }

  /// <summary>A ball on a chain ahead of the vehicle, kept in the lane; dragging back from the vehicle and letting go
  /// slings it. Joints hold the parts until the energy runs out.</summary>
  static void Ball(SceneContext ctx)
  {
    Rampage(ctx);
    GameObject link = Part(ctx.Player, "Chain", 0f, 1.1f, 1.3f, 0.15f, 0.15f, 0.8f);
    Art.Box(link, 0.15f, 0.15f, 0.8f, true);
    link.AddComponent<Rigidbody>().isKinematic = true;
    link.AddComponent<CharacterJoint>();
    GameObject ball = Part(ctx.Player, "Ball", 0f, 0.5f, 2.1f, 1f, 1f, 1f);
    ball.tag = "PlayerBody";
    ball.AddComponent<Rigidbody>().useGravity = false;
    ball.AddComponent<SphereCollider>().radius = 0.5f;
    ball.AddComponent<FixedJoint>();
    Art.Add<WreckingBall>(ball);

    GameObject indicator = Host.Prefab("ShotIndicator");
    GameObject arrow = Part(indicator, "Body", 0f, 0f, 0f, 0.2f, 0.05f, 0.1f);
    Art.Add<ShotIndicator>(indicator, "Body", arrow);
    Art.Add<PlayerFling>(ball, "ShotIndicator", indicator);
    // The ground plane the release point is found on.
    GameObject plane = Art.Object("Touch Plane", null, 0f, -0.05f, 2450f);
    plane.layer = TouchPlaneLayer;
    Art.Box(plane, 40f, 0.02f, 5000f, true);
  }

  // ---- pedalled: speeds up, hearts by distance
  static void Cyclist(SceneContext ctx)
  {
    NoStops();
    Art.Set(ctx.PlayerScript, "DrivingSpeed", 8f, "maxTopSpeed", 18f, "HeartAudioClip", Art.Clip("Heart"));
    Wheels<BicyclePartRotate>(ctx.Player, 30f);
  }

  /// <summary>The patient rolls out of the back of an ambulance, which then backs up to the street.</summary>
  static void Patient(SceneContext ctx)
  {
    Cyclist(ctx);
    GameObject ambulance = Art.Object("Ambulance", null, 0f, 0f, -13f);
    ambulance.transform.eulerAngles = new Vector3(0f, 180f, 0f);
    Art.Visual(ambulance, 2f, 2.2f, 4.5f);
    Art.Add<ParanoidPatientAmbulance>(ambulance);
  }

  // ---- shared parts
  /// <summary>Characters scored by distance, hits or tricks make no deliveries: their scenes have no destination boxes.</summary>
  static void NoStops() { GameObject.Find("DestinationBoxSpawner").SetActive(false); }

  static void Wheels<T>(GameObject player, float speed) where T : Component
  {
    foreach (float z in new[] { -0.7f, 0.7f }) Art.Add<T>(Part(player, "Wheel", 0f, 0.35f, z, 1.3f, 0.7f, 0.7f), "rotationSpeed", speed);
  }

  static GameObject Part(GameObject parent, string name, float x, float y, float z, float w, float h, float d)
  {
    GameObject go = Art.Object(name, parent.transform, x, y, z);
    Art.Visual(go, w, h, d);
    return go;
  }

  static Material Flash() { return Art.Material("Crash Flash"); }

  /// <summary>Gives each pooled copy the scene's own kind of TBase (its serialized fields kept), as the scene's prefab
  /// of that kind would.</summary>
  static void Swap<TBase>(ObjectPoolerScript pool, Type type) where TBase : Component
  {
    foreach (GameObject go in (GameObject[])Host.GetField(pool, "PooledObjects"))
    {
      TBase old = go.GetComponent<TBase>();
      Component now = go.AddComponent(type);
      for (Type t = typeof(TBase); t != typeof(MonoBehaviour); t = t.BaseType)
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) f.SetValue(now, f.GetValue(old));
      UnityEngine.Object.DestroyImmediate(old);
    }
  }
}
