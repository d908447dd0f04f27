// The endless street of every character scene: four street blocks that the generator moves ahead of the car,
// the ground under them, and the pools of buildings, sidewalk objects and walking citizens they draw from.
using UnityEngine;

/// <summary>
/// Static builder with two fields, flash and lotMeshes, that Build refills on each call; every
/// helper below reads them, so they must not be called before Build.
/// </summary>
public static class WorldScene
{
  /// <summary>
  /// Block i sits at local z = i * 31.2, so the four blocks start at 0, 31.2, 62.4 and 93.6; the
  /// sum is 4 * 6.4 + 5.6 = 31.2.
  /// </summary>
  public const float BlockLength = 31.2f;
  // Bounds ignore rotation here, so sizes are given along the world axes; colliders sit a hair above their pivot
  // so that a street light's upward check sees what stands on its spot.
  const float Lift = 0.02f;
  /// <summary>
  /// Body tones; only the citizen's Body part draws from these.
  /// </summary>
  static readonly Color[] Skin = { new Color(1f, 0.87f, 0.75f), new Color(0.8f, 0.6f, 0.45f), new Color(0.45f, 0.3f, 0.2f) };
  /// <summary>
  /// Shared clothing palette: shirts, sleeves, pants, planter flowers, umbrellas and the hair
  /// selector's extra colours all take it.
  /// </summary>
  static readonly Color[] Cloth = { Color.red, new Color(0.1f, 0.2f, 0.9f), new Color(0.1f, 0.8f, 0.2f), new Color(1f, 0.9f, 0.1f), Color.white, new Color(0.2f, 0.2f, 0.2f) };
  /// <summary>
  /// Tree foliage colours, read only by the Leaves part in Tree.
  /// </summary>
  static readonly Color[] Leaves = { new Color(0.2f, 0.6f, 0.2f), new Color(0.4f, 0.7f, 0.1f), new Color(0.8f, 0.5f, 0.1f) };
  /// <summary>
  /// One crash material shared by every sidewalk accessory and citizen prefab of the scene.
  /// </summary>
  static Material flash;
  /// <summary>
  /// Three lot ground meshes shared by all thirty-two lots (four blocks, two sides, four lots
  /// each).
  /// </summary>
  static Mesh[] lotMeshes;

  public static void Build(SceneContext ctx)
  {
    // Must be set before BuildPools, because Accessory and Citizen copy whatever flash holds at
    // that moment into their prefabs.
    flash = Art.Material("Crash Flash");
    // Filled before any Block call, since Lot hands this array to every BuildingLotSelector.
    lotMeshes = new[] { Art.Mesh("Lot Paved", 6.4f, 0.1f, 5f), Art.Mesh("Lot Grass", 6.4f, 0.05f, 5f), Art.Mesh("Lot Parking", 6.4f, 0.05f, 5f) };
    // The pools wake before the street, so their Awake cannot take back what the first blocks draw.
    BuildPools(ctx);
    // Stored on the context so later parts can find the StreetBlocks; Characters.Ramps walks
    // ctx.Street for them after this method returns.
    GameObject street = ctx.Street = Art.Object("Street");
    StreetBlockGenerator generator = Art.Add<StreetBlockGenerator>(street);
    // Four blocks from z = 0: the generator sends the one behind to 124.8, then on by one length each time.
    var blocks = new GameObject[4];
    // Block places each block at index * BlockLength along z.
    for (int i = 0; i < blocks.Length; i++) blocks[i] = Block(street.transform, i);
    // The generator gets the blocks in z order, nearest first.
    Art.Set(generator, "StreetBlocks", blocks);
  }

  /// <summary>One block: the ground the cars' rays find, and both sides' lots and spawners (four lots of 6.4 and
  /// a 5.6 cross street make its 31.2).</summary>
  static GameObject Block(Transform street, int index)
  {
    // The street root has no parent and keeps the default layer, so the Ground layer is set here
    // explicitly.
    GameObject block = Art.Object("Street Block " + index, street, 0f, 0f, index * BlockLength);
    block.layer = SceneContext.GroundLayer;
    // Art.Mesh centres bounds at half the height, so this 0.01 sheet lies just above the pivot.
    Art.Visual(block, 30f, 0.01f, BlockLength);
    // A one-unit box centred at -0.5 spans y -1 to 0, putting its top face exactly at the block's
    // surface.
    Art.Box(block, 30f, 1f, BlockLength, false, -0.5f);
    StreetBlock streetBlock = Art.Add<StreetBlock>(block);
    // Side builds a mirrored half for s = -1 (left, negative x) and s = 1 (right).
    Art.Set(streetBlock, "StreetLeft", Side(block.transform, -1), "StreetRight", Side(block.transform, 1));
    return block;
  }

  static GameObject Side(Transform block, int s)
  {
    // Art.Object copies the block's Ground layer onto this child.
    GameObject side = Art.Object(s < 0 ? "Street Left" : "Street Right", block);
    // Reset to the default layer so the sides and everything built under them leave the Ground
    // layer to the block itself.
    side.layer = 0;
    Art.Add<StreetDevelopment>(side);
    Transform t = side.transform;
    // Yaw 90 on the left and -90 on the right, so each side's objects turn toward the middle of
    // the street at x = 0.
    float face = -s * 90f;
    // The sidewalk prefab is 25.6 long, the length of the four lots laid out just below.
    Spawner<SpawnSidewalk>(t, s * 6.4f, 0f, face);
    // Lot centres at z -9.6, -3.2, 3.2 and 9.6, one lot width apart, covering -12.8 to 12.8.
    for (int k = 0; k < 4; k++) Lot(t, k, s * 9.5f, -9.6f + 6.4f * k, face);
    // Each street light shares its spot with a tree or the bus stop and stays away when one stands there.
    foreach (float z in new[] { -9.6f, -3.2f, 3.2f, 9.6f })
    {
      Spawner<SpawnTree>(t, s * 5.7f, z, face);
      Spawner<SpawnStreetLight>(t, s * 5.7f, z, face);
    }
    // The bus stop takes the middle spot at x ±6.6, shared with a street light as the trees' spots
    // are.
    Spawner<SpawnBusStop>(t, s * 6.6f, 0f, face);
    Spawner<SpawnStreetLight>(t, s * 6.6f, 0f, face);
    Spawner<SpawnFoodStand>(t, s * 5.5f, -4.8f, face);
    // Citizens start on the same x line as the bus stop, at three points along the block.
    foreach (float z in new[] { -8f, 4.8f, 11.2f }) Spawner<SpawnCitizen>(t, s * 6.6f, z, face);
    return side;
  }

  /// <summary>A building lot facing the street: a building on a paved lot, or planters or fences along an empty one.</summary>
  static void Lot(Transform side, int k, float x, float z, float face)
  {
    GameObject lot = Art.Object("Lot " + k, side, x, 0f, z);
    // Each lot turns to face the street; its children inherit that turn.
    lot.transform.localEulerAngles = new Vector3(0f, face, 0f);
    Art.Visual(lot, 6.4f, 0.1f, 5f);
    GameObject planters = Art.Object("Planters", lot.transform, 0f, 0f, 2.2f);
    GameObject fences = Art.Object("Fences", lot.transform, 0f, 0f, 2.4f);
    // Both layouts start hidden; the lot's selector receives them below.
    planters.SetActive(false);
    fences.SetActive(false);
    // local = true keeps these spawners unturned, since they already inherit the lot's rotation
    // through their parent.
    Spawner<SpawnPlanter>(planters.transform, -1.6f, 0f, 0f, true);
    Spawner<SpawnPlanter>(planters.transform, 1.6f, 0f, 0f, true);
    Spawner<SpawnFence>(fences.transform, 0f, 0f, 0f, true);
    // The last lot stays a plaza even when it is paved.
    Art.Add<BuildingLotSelector>(lot, "BuildingLots", lotMeshes, "spawnBuilding", k != 3, "Planters", planters, "Fences", fences);
  }

  /// <summary>
  /// Spawners are named after their component type, e.g. a GameObject called SpawnTree.
  /// </summary>
  static T Spawner<T>(Transform parent, float x, float z, float face, bool local = false) where T : Component
  {
    GameObject go = Art.Object(typeof(T).Name, parent, x, 0f, z);
    // Art.Object copied the parent's layer; spawners are forced back to the default layer.
    go.layer = 0;
    // Street-side spawners take the side's facing; spawners under a lot skip this because the lot
    // already turned them.
    if (!local) go.transform.localEulerAngles = new Vector3(0f, face, 0f);
    T spawner = Art.Add<T>(go);
    // Street lights check only the obstacle layer, which is where Accessory puts the trees and bus
    // stops they share spots with.
    if (spawner is SpawnStreetLight) Art.Set(spawner, "trafficLayerMask", (LayerMask)(1 << SceneContext.ObstacleLayer));
    return spawner;
  }

  static void BuildPools(SceneContext ctx)
  {
    // Reads ctx.Pools and ctx.ObjectPools without setting them; Scenes.BuildGameplay runs
    // GameplayScene.Build first so they are filled.
    Transform t = ctx.Pools.transform;
    // Art.Pool makes each pool a "<prefab> Pool" object under ctx.Pools holding the stated number
    // of copies, e.g. eight BuildingStory copies.
    Art.Set(ctx.ObjectPools,
      "buildingMainPool", Art.Pool(t, BuildingMain(), 6), "buildingStoryPool", Art.Pool(t, BuildingStory(), 8),
      "buildingRoofPool", Art.Pool(t, Roof(), 6), "sideWalkPool", Art.Pool(t, Sidewalk(), 8),
      "streetLightPool", Art.Pool(t, StreetLight(), 4), "foodStandPool", Art.Pool(t, FoodStand(), 3),
      "treePool", Art.Pool(t, Tree(), 6), "busStopPool", Art.Pool(t, BusStop(), 3),
      "planterPool", Art.Pool(t, Planter(), 6), "fencePool", Art.Pool(t, Fence(), 6),
      "walkingCitizenPool", Art.Pool(t, Citizen(), 6));
  }

  // ---- buildings
  static GameObject BuildingMain()
  {
    // Prefab sets the layer before Part runs, so the store front inherits the obstacle layer
    // through Art.Object.
    GameObject main = Prefab("BuildingMain", SceneContext.ObstacleLayer);
    GameObject front = Part("StoreFront", main.transform, 0f, 0f, 2f, 5f, 2.2f, 0.2f);
    Art.Visual(main, 6.4f, 3f, 4f);
    // Centre 1.5 is half the height of 3, so the collider's base meets the pivot.
    Art.Box(main, 4f, 3f, 6f, false, 1.5f);
    // Art.Materials spreads red from 0.25 to 1 and blue from 0.75 to 0 over the four facades.
    Art.Add<RandomMaterialSelector>(main, "RandomMaterials", Art.Materials("Facade", 4));
    // Only the shop floor entry sets HasStoreFront; the lobby floor leaves it false.
    Art.Add<BuildingMainSelector>(main, "BuildingMainFloors", new[]
    {
      new BuildingMainSelector.BuildingMainFloor { MainFloor = Art.Mesh("Shop Floor", 6.4f, 3f, 4f), HasStoreFront = true },
      new BuildingMainSelector.BuildingMainFloor { MainFloor = Art.Mesh("Lobby Floor", 6.4f, 3.4f, 4f) },
    }, "StoreFronts", Art.Meshes("Store Front", 3, 2.2f), "StoreFront", front.GetComponent<MeshFilter>());
    return main;
  }

  static GameObject BuildingStory()
  {
    // Stories and roofs stay on the default layer and get no collider here.
    GameObject story = Prefab("BuildingStory");
    GameObject balcony = Part("Balcony", story.transform, 0f, 0.2f, 2.2f, 2f, 1f, 0.6f);
    GameObject hanger = Part("ClothingHanger", story.transform, 0f, 1f, 2.4f, 1.6f, 0.6f, 0.05f);
    Art.Visual(story, 6.4f, 2.5f, 4f);
    // Only the apartment level turns on the balcony and clothing-hanger randomizing.
    Art.Add<BuildingStorySelector>(story, "BuildingStories", new[]
    {
      new BuildingStorySelector.BuildingLevel { BuildingStory = Art.Mesh("Apartment Story", 6.4f, 2.5f, 4f), RandomizeBalcony = true, RandomizeClothingHanger = true },
      new BuildingStorySelector.BuildingLevel { BuildingStory = Art.Mesh("Office Story", 6.4f, 2.8f, 4f) },
    }, "Balconies", Art.Meshes("Balcony", 3, 1f), "Balcony", balcony.GetComponent<MeshFilter>(), "ClothingHanger", hanger.GetComponent<MeshRenderer>());
    return story;
  }

  static GameObject Roof()
  {
    GameObject roof = Prefab("BuildingRoof");
    Art.Visual(roof, 6.4f, 0.6f, 4f);
    // Roof meshes are named "Roof 0" to "Roof 2", each 0.6 high.
    Art.Add<RandomMeshSelector>(roof, "RandomMeshes", Art.Meshes("Roof", 3, 0.6f));
    return roof;
  }

  // ---- sidewalk objects
  static GameObject Sidewalk()
  {
    GameObject walk = Prefab("Sidewalk");
    // A flat 0.02 strip with no collider.
    Art.Visual(walk, 2f, 0.02f, 25.6f);
    return walk;
  }

  /// <summary>An obstacle on the sidewalk that the car knocks away: a rigidbody resting on the block's ground, so
  /// it falls off (and goes back to its pool) once the block moves on.</summary>
  static GameObject Accessory(string name, float x, float y, float z)
  {
    // On the obstacle layer, which citizens' raycasts and the street-light check both include.
    GameObject go = Prefab(name, SceneContext.ObstacleLayer);
    Art.Visual(go, x, y, z);
    go.AddComponent<Rigidbody>();
    // Centre y / 2 + Lift lifts the box by Lift: a 3-high tree spans 0.02 to 3.02.
    Art.Box(go, x, y, z, false, y / 2f + Lift);
    // Each accessory gets its own crash clip named from the prefab, e.g. "Tree Crash", but all
    // share flash.
    Art.Add<SidewalkAccessory>(go, "CrashFlash", flash, "OnCrashAudioClip", Art.Clip(name + " Crash"));
    return go;
  }

  static GameObject Tree()
  {
    GameObject tree = Accessory("Tree", 0.8f, 3f, 0.8f);
    // The leaves sit high on the 3-high trunk, centred at 2.2.
    Art.Add<RandomColor>(Part("Leaves", tree.transform, 0f, 2.2f, 0f, 1.6f, 1.4f, 1.6f), "Colors", Leaves);
    Art.Add<RandomMeshSelector>(tree, "RandomMeshes", Art.Meshes("Tree", 3, 3f));
    return tree;
  }

  static GameObject StreetLight()
  {
    GameObject post = Accessory("StreetLight", 0.3f, 4f, 0.3f);
    // The lamp hangs at the post's top (4) and reaches forward 0.6.
    Part("Lamp", post.transform, 0f, 4f, 0.6f, 0.4f, 0.2f, 1f);
    Art.Add<StreetLight>(post);
    return post;
  }

  static GameObject BusStop()
  {
    GameObject stop = Accessory("BusStop", 1f, 2.5f, 2.5f);
    // The poster is a 0.05-thin panel with three random ad colours.
    Art.Add<RandomMaterialSelector>(Part("Poster", stop.transform, 0f, 1f, 0f, 0.05f, 1.4f, 1f), "RandomMaterials", Art.Materials("Bus Stop Ad", 3));
    return stop;
  }

  static GameObject Planter()
  {
    GameObject planter = Accessory("Planter", 0.8f, 0.6f, 0.8f);
    Art.Add<RandomColor>(Part("Flowers", planter.transform, 0f, 0.6f, 0f, 0.7f, 0.3f, 0.7f), "Colors", Cloth);
    Art.Add<RandomMeshSelector>(planter, "RandomMeshes", Art.Meshes("Planter", 2, 0.6f));
    return planter;
  }

  static GameObject Fence()
  {
    // A fence is 6 long along z, close to one lot width of 6.4.
    GameObject fence = Accessory("Fence", 0.2f, 1f, 6f);
    Art.Add<RandomMaterialSelector>(fence, "RandomMaterials", Art.Materials("Fence", 3));
    return fence;
  }

  /// <summary>A food table: a delivery beside it hides the food and draws a heart; it leaves behind the camera.</summary>
  static GameObject FoodStand()
  {
    // Unlike Accessory, the stand gets no Rigidbody or SidewalkAccessory, only a lifted static
    // box.
    GameObject stand = Prefab("FoodStand", SceneContext.ObstacleLayer);
    GameObject food = Part("Food", stand.transform, 0f, 1f, 0f, 0.6f, 0.2f, 1.2f);
    GameObject grill = Part("FireGrill", stand.transform, 0f, 1f, 0.5f, 0.5f, 0.3f, 0.5f);
    Art.Visual(stand, 0.8f, 1f, 1.6f);
    // Same lift rule as Accessory: 0.5 + Lift puts the box's base at 0.02.
    Art.Box(stand, 0.8f, 1f, 1.6f, false, 0.5f + Lift);
    Art.Add<FireGrill>(grill);
    Art.Add<FoodTable>(stand, "Food", food);
    return stand;
  }

  // ---- walking citizens
  /// <summary>A passer-by: a resting rigidbody that walks, turns from what its ray meets, and wears one random
  /// hair, shirt and pants with their colours, plus now and then a hat or bag and something in hand.</summary>
  static GameObject Citizen()
  {
    // Citizens sit on the traffic layer, which their own raycast mask below also includes, so they
    // see each other.
    GameObject c = Prefab("WalkingCitizen", SceneContext.TrafficLayer);
    Transform t = c.transform;
    GameObject body = Part("Body", t, 0f, 0.55f, 0f, 0.4f, 0.5f, 0.3f);
    GameObject head = Part("Head", body.transform, 0f, 0.5f, 0f, 0.3f, 0.3f, 0.3f);
    // Parts passed false start hidden; which ones show is left to the selector components added
    // below.
    GameObject hair = Part("Hair", t, 0f, 1.3f, 0f, 0.32f, 0.15f, 0.32f, false);
    GameObject subHair = Part("SubHair", hair.transform, 0f, -0.1f, -0.15f, 0.3f, 0.25f, 0.05f);
    GameObject shortHair = Part("ShortHair", t, 0f, 1.3f, 0f, 0.3f, 0.08f, 0.3f, false);
    GameObject hat = Part("Hat", t, 0f, 1.4f, 0f, 0.36f, 0.15f, 0.36f, false);
    GameObject bag = Part("Bag", t, 0.25f, 0.7f, 0f, 0.12f, 0.3f, 0.25f, false);
    GameObject phone = Part("Phone", t, 0f, 0f, 0f, 0.05f, 0.1f, 0.02f, false);
    GameObject umbrella = Part("Umbrella", t, 0f, 0f, 0f, 0.8f, 0.9f, 0.8f, false);
    // An empty anchor near the right hand; it is not the parent of the phone or umbrella it
    // chooses between.
    GameObject held = Art.Object("Held", t, 0.3f, 0.8f, 0.15f);
    GameObject extras = Art.Object("Extras", t);
    // Two shirt variants differ only in width, 0.42 against 0.46.
    var shirts = new[] { Shirt(t, "Shirt", 0.42f), Shirt(t, "Jacket", 0.46f) };
    var pants = new[] { Pants(t, "Pants", 0.5f), Pants(t, "Shorts", 0.3f) };

    // Head and SubHair carry GrabColorOfParent, Head taking its colour from Body.
    Art.Add<RandomColor>(body, "Colors", Skin);
    Art.Add<GrabColorOfParent>(head);
    Art.Add<HairSelector>(hair, "BlackHair", Hair(0.05f, 0.15f), "BlondeHair", Hair(0.9f, 0.7f), "BrownHair", Hair(0.4f, 0.25f),
      "GrayHair", Hair(0.6f, 0.6f), "DyedHair", Art.Gradient(new Color(1f, 0f, 1f), new Color(0f, 1f, 1f)), "Colors", Cloth, "HairStyles", new[]
      {
        new HairSelector.HairStyle { MainHair = Art.Mesh("Long Hair", 0.32f, 0.15f, 0.32f), SubHair = Art.Mesh("Pony Tail", 0.1f, 0.3f, 0.1f) },
        new HairSelector.HairStyle { MainHair = Art.Mesh("Helmet", 0.36f, 0.2f, 0.36f), RandomizeHelmetColor = true, RandomizeHairColor = false },
        new HairSelector.HairStyle { MainHair = Art.Mesh("Bald", 0.3f, 0.02f, 0.3f), RandomizeHairColor = false },
      }, "SubHair", subHair.GetComponent<MeshFilter>());
    Art.Add<GrabColorOfParent>(subHair);
    Art.Add<RandomMeshSelector>(shortHair, "RandomMeshes", Art.Meshes("Short Hair", 3, 0.08f));
    // Short hair gets its own green-to-blue dyed gradient, unlike the magenta-to-cyan one above.
    Art.Add<RandomHairColor>(shortHair, "BlackHair", Hair(0.05f, 0.15f), "BlondeHair", Hair(0.9f, 0.7f), "BrownHair", Hair(0.4f, 0.25f),
      "GrayHair", Hair(0.6f, 0.6f), "DyedHair", Art.Gradient(new Color(0.1f, 0.8f, 0.2f), new Color(0.1f, 0.2f, 0.9f)));
    Art.Add<RandomMeshSelector>(hat, "RandomMeshes", Art.Meshes("Hat", 3, 0.15f));
    Art.Add<Accessories>(hat);
    Art.Add<RandomMaterialSelector>(bag, "RandomMaterials", Art.Materials("Bag", 3));
    Art.Add<RandomColor>(umbrella, "Colors", Cloth);
    // Hat and bag are not children of Extras; the component gets them by reference, with a 0.5
    // share.
    Art.Add<SetActivePercentage>(extras, "RandomObjects", new[] { hat, bag }, "PercentageActive", 0.5f);
    Art.Add<SetActiveRandom>(held, "RandomGameObjects", new[] { phone, umbrella });

    c.AddComponent<Rigidbody>();
    // A 1.5-high box lifted by Lift, spanning 0.02 to 1.52.
    Art.Box(c, 0.4f, 1.5f, 0.4f, false, 0.75f + Lift);
    Art.Add<Citizen>(c, "HairStyles", new[] { hair, shortHair }, "Shirts", shirts, "Pants", pants);
    Art.Add<CitizenMovement>(c, "RaycastLayerMask", (LayerMask)((1 << SceneContext.ObstacleLayer) | (1 << SceneContext.TrafficLayer)),
      "CrashFlash", flash, "OnCrashAudioClip", Art.Clip("Citizen Crash"));
    return c;
  }

  /// <summary>A shirt with its two sub-meshes and collar, and a sleeve whose arm (three levels down) matches it.</summary>
  static GameObject Shirt(Transform citizen, string name, float width)
  {
    // Hidden at first; the citizen's Shirts array holds both variants.
    GameObject shirt = Part(name, citizen, 0f, 0.8f, 0f, width, 0.4f, 0.32f, false);
    Transform s = shirt.transform;
    GameObject a = Part("SubShirtA", s, 0f, 0f, 0.17f, 0.3f, 0.3f, 0.02f), b = Part("SubShirtB", s, 0f, 0f, -0.17f, 0.3f, 0.3f, 0.02f);
    GameObject collar = Part("Collar", s, 0f, 0.2f, 0f, 0.25f, 0.05f, 0.25f);
    var sleeves = new[]
    {
      new SleeveSelector.SleeveStyle { Sleeve = Art.Mesh("Short Sleeve", 0.12f, 0.15f, 0.12f), Hand = Art.Mesh("Hand", 0.08f, 0.08f, 0.08f) },
      new SleeveSelector.SleeveStyle { Sleeve = Art.Mesh("Long Sleeve", 0.12f, 0.4f, 0.12f), Hand = Art.Mesh("Glove", 0.09f, 0.09f, 0.09f) },
    };
    // x = width / 2 + 0.06 puts the 0.12-wide sleeve flush with the shirt's side: for 0.42 it sits
    // at 0.27, inner edge 0.21.
    GameObject sleeve = Part("Sleeve", s, width / 2f + 0.06f, 0.1f, 0f, 0.12f, 0.15f, 0.12f);
    GameObject hand = Part("Hand", sleeve.transform, 0f, -0.4f, 0f, 0.08f, 0.08f, 0.08f);
    // Elbow is an empty pivot 0.15 below the sleeve; Arm hangs under it.
    GameObject arm = Part("Arm", Art.Object("Elbow", sleeve.transform, 0f, -0.15f, 0f).transform, 0f, -0.1f, 0f, 0.1f, 0.2f, 0.1f);
    Art.Add<SleeveSelector>(sleeve, "SleeveStyles", sleeves, "Hand", hand.GetComponent<MeshFilter>());
    Art.Add<ShirtSleeve>(sleeve, "Colors", Cloth);
    Art.Add<ShirtArm>(arm);
    Art.Add<GrabColorOfParent>(a);
    Art.Add<GrabColorOfParent>(b);
    Art.Add<RandomColor>(shirt, "Colors", Cloth);
    // The vest style leaves SubShirtB unset.
    Art.Add<ShirtSelector>(shirt, "ShirtStyles", new[]
    {
      new ShirtSelector.ShirtStyle { Shirt = Art.Mesh(name, width, 0.4f, 0.32f), SubShirtA = Art.Mesh(name + " Print", 0.3f, 0.3f, 0.02f), SubShirtB = Art.Mesh(name + " Back", 0.3f, 0.3f, 0.02f) },
      new ShirtSelector.ShirtStyle { Shirt = Art.Mesh(name + " Vest", width, 0.45f, 0.34f), SubShirtA = Art.Mesh(name + " Buttons", 0.05f, 0.3f, 0.02f) },
    }, "SubShirtA", a.GetComponent<MeshFilter>(), "SubShirtB", b.GetComponent<MeshFilter>(), "Collar", collar.GetComponent<MeshRenderer>());
    return shirt;
  }

  static GameObject Pants(Transform citizen, string name, float length)
  {
    // Pants meshes grow up from the pivot, so y = 0.5 - length puts every waist at 0.5: pants span
    // 0 to 0.5, shorts 0.2 to 0.5.
    GameObject pants = Part(name, citizen, 0f, 0.5f - length, 0f, 0.38f, length, 0.28f, false);
    GameObject belt = Part("Belt", pants.transform, 0f, length, 0f, 0.4f, 0.05f, 0.3f);
    Art.Add<RandomColor>(pants, "Colors", Cloth);
    Art.Add<PantsSelector>(pants, "PantsStyles", new[]
    {
      new PantsSelector.PantsStyle { Pants = Art.Mesh(name, 0.38f, length, 0.28f), Belt = Art.Mesh("Belt", 0.4f, 0.05f, 0.3f) },
      new PantsSelector.PantsStyle { Pants = Art.Mesh(name + " Wide", 0.42f, length, 0.3f) },
    }, "Belt", belt.GetComponent<MeshFilter>());
    return pants;
  }

  /// <summary>
  /// Scales green by 0.8 and blue by 0.6 for a warm tint: Hair(0.9, 0.7) runs (0.9, 0.72, 0.54) to
  /// (0.7, 0.56, 0.42).
  /// </summary>
  static Gradient Hair(float from, float to) { return Art.Gradient(new Color(from, from * 0.8f, from * 0.6f), new Color(to, to * 0.8f, to * 0.6f)); }

  /// <summary>Pooled prefabs are saved inactive, so their copies wake only when a spawner takes them.</summary>
  static GameObject Prefab(string name, int layer = 0)
  {
    GameObject go = Host.Prefab(name);
    // Set before any Part is added, since parts copy their parent's layer when they are created.
    go.layer = layer;
    go.SetActive(false);
    return go;
  }

  static GameObject Part(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, bool active = true)
  {
    // Art.Object gives the part its parent's layer.
    GameObject go = Art.Object(name, parent, x, y, z);
    Art.Visual(go, sx, sy, sz);
    // Parts default to active; a hidden part under an inactive prefab stays hidden in every pooled
    // copy too.
    go.SetActive(active);
    return go;
  }
}
