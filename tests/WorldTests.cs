/*
 * Checks how the street is built and recycled around the car in the Delivery Dude scene, using
 * fixed random seeds so placement repeats between runs. Pooled and Active read the object arrays
 * of the current ObjectPools, and CheckLots walks each lot's building and the stories stacked on
 * it. The tests also move pooled objects by hand to set up obstacles and crashes. Turn and Height
 * convert transforms and meshes into numbers the asserts compare.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The endless street of a character scene: blocks, lots, buildings, sidewalk objects and passers-by.</summary>
public class WorldTests : GameTest
{
  static GameObject Player { get { return GameObject.FindGameObjectWithTag("Player"); } }
  static StreetBlockGenerator Generator { get { return Object.FindObjectOfType<StreetBlockGenerator>(); } }
  static GameObject[] Pooled(string pool) { return Field<GameObject[]>(Field<ObjectPoolerScript>(ObjectPools.CurrentObjectPool, pool), "PooledObjects"); }
  /// <summary>
  /// Only objects active in the hierarchy count as out; the rest are free in their pool.
  /// </summary>
  static GameObject[] Active(string pool) { return Pooled(pool).Where(g => g.activeInHierarchy).ToArray(); }
  /// <summary>
  /// C#'s % keeps the dividend's sign, so the difference is folded into -180..180 before taking its
  /// size. From -90 to 270 gives 360 % 360 = 0, the same heading; from 90 to 0 gives 90.
  /// </summary>
  static float Turn(float from, float to) { float d = (to - from) % 360f; return Mathf.Abs(d > 180f ? d - 360f : d < -180f ? d + 360f : d); }
  static float Height(GameObject go) { return go.GetComponent<MeshFilter>().sharedMesh.bounds.size.y; }

  static void RunUntil(System.Func<bool> done, int maxFrames)
  {
    for (int i = 0; i < maxFrames && !done(); i++) Host.Run(1);
    Assert.True(done(), "not reached within " + maxFrames + " frames");
  }

  /// <summary>Each lot took the development; a paved lot may carry a pooled building with stories and a roof
  /// stacked on it in its material, an open one carries planters or fences. Returns how many are built.</summary>
  static int CheckLots(BuildingLotSelector[] lots, float development)
  {
    int built = 0;
    foreach (BuildingLotSelector lot in lots)
    {
      Assert.Equal(development, Field<float>(lot, "development"));
      var building = Field<GameObject>(lot, "currentBuildingMain");
      bool planters = Field<GameObject>(lot, "Planters").activeSelf, fences = Field<GameObject>(lot, "Fences").activeSelf;
      // A paved lot never shows planters or fences. Any other lot has no building and exactly one
      // of the two.
      if (lot.GetComponent<MeshFilter>().sharedMesh.name == "Lot Paved") Assert.False(planters || fences);
      else { Assert.Null(building); Assert.True(planters ^ fences); }
      if (building == null) continue;
      built++;
      // A building sits 0.1 above its lot and must be one of the buildingMainPool objects.
      Assert.Equal(lot.transform.position.y + 0.1f, building.transform.position.y, 3);
      Assert.Contains(building, Pooled("buildingMainPool"));
      Material facade = building.GetComponent<MeshRenderer>().material;
      GameObject below = building, upper = Field<GameObject>(building.GetComponent<BuildingMainSelector>(), "currentUpperLevel");
      // Each upper level starts where the one below ends, at its y plus its mesh height, and
      // shares the building's facade material. At most four levels stack, and a level without a
      // BuildingStorySelector ends the stack.
      for (int level = 0; upper != null; level++)
      {
        Assert.True(level < 4);
        Assert.Equal(below.transform.position.y + Height(below), upper.transform.position.y, 3);
        Assert.Same(facade, upper.GetComponent<MeshRenderer>().material);
        BuildingStorySelector story = upper.GetComponent<BuildingStorySelector>();
        below = upper;
        upper = story != null ? Field<GameObject>(story, "currentUpperLevel") : null;
      }
    }
    return built;
  }

  [Fact]
  public void StreetBlocksMoveAheadOfTheCarDressedFromThePoolsWhichGetTheirObjectsBack()
  {
    Random.InitState(7);
    StartIn("Delivery Dude");
    GameObject[] blocks = Field<GameObject[]>(Generator, "StreetBlocks");
    // The four blocks stand 31.2 apart; the block that is passed is later sent to 93.6 + 31.2 =
    // 124.8.
    Assert.Equal(new[] { 0f, 31.2f, 62.4f, 93.6f }, blocks.Select(b => (float)System.Math.Round(b.transform.position.z, 1)));
    float development = Generator.Development;
    Assert.InRange(development, 0.2f, 1f);
    Assert.True(CheckLots(Object.FindObjectsOfType<BuildingLotSelector>(), development) > 0);
    Assert.Equal(8, Active("sideWalkPool").Length);

    // Each sidewalk object stands on a spawner of its kind; the likely ones (a third of 32 tree spots...) are out.
    MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
    // Each pool may only place objects within 0.1 of a spawner of its own type, and the pools
    // marked likely must place at least one.
    foreach (var (pool, spawner, likely) in new[] { ("treePool", typeof(SpawnTree), true), ("streetLightPool", typeof(SpawnStreetLight), true),
      ("foodStandPool", typeof(SpawnFoodStand), true), ("walkingCitizenPool", typeof(SpawnCitizen), true), ("planterPool", typeof(SpawnPlanter), false),
      ("fencePool", typeof(SpawnFence), false), ("busStopPool", typeof(SpawnBusStop), false) })
    {
      Vector3[] spots = behaviours.Where(b => b.GetType() == spawner).Select(b => b.transform.position).ToArray();
      Assert.True(!likely || Active(pool).Length > 0, pool + " placed nothing");
      Assert.All(Active(pool), g => Assert.Contains(spots, p => (p - g.transform.position).magnitude < 0.1f));
    }
    // Every walking citizen shows exactly one hair style, one shirt and one pair of pants.
    foreach (Citizen citizen in Active("walkingCitizenPool").Select(c => c.GetComponent<Citizen>()))
      foreach (string part in new[] { "HairStyles", "Shirts", "Pants" })
        Assert.Single(Field<GameObject[]>(citizen, part), g => g.activeSelf);
    // Objects near the first block must stay up and active for 30 frames while the block stands,
    // which ties their later removal to the block moving.
    GameObject[] stood = new[] { "treePool", "planterPool", "fencePool", "streetLightPool", "walkingCitizenPool" }
      .SelectMany(Active).Where(g => g.transform.position.z < 10f).ToArray();
    Assert.NotEmpty(stood);
    Host.Run(30);
    Assert.All(stood, g => Assert.True(g.activeSelf && g.transform.position.y > -0.1f, g.name + " fell while its block stood"));

    // Passing 31.2 sends the block behind to 124.8, past the others, redressed at a drifted development; what
    // stood on it falls off and is free in its pool again.
    Assert.True(Game.Tap("Instruction Button"));
    // Once the car is past one block length, the first block has moved to the end. The development
    // has changed but stays within 0.2 to 1, and eight sidewalk pieces are still out, one of them
    // at the new spot.
    RunUntil(() => Player.transform.position.z > WorldScene.BlockLength, 480);
    Host.Run(30);
    Assert.Equal(124.8f, blocks[0].transform.position.z, 2);
    Assert.NotEqual(development, Generator.Development);
    Assert.InRange(Generator.Development, 0.2f, 1f);
    CheckLots(blocks[0].GetComponentsInChildren<BuildingLotSelector>(), Generator.Development);
    Assert.Equal(8, Active("sideWalkPool").Length);
    Assert.Contains(Active("sideWalkPool"), s => Mathf.Abs(s.transform.position.z - 124.8f) < 0.01f);
    Assert.All(stood, g => Assert.False(g.activeSelf, g.name + " still out at " + g.transform.position));
  }

  [Fact]
  public void WalkingCitizensTurnAwayFromObstaclesAndWalkOnWhenClear()
  {
    Random.InitState(3);
    StartIn("Delivery Dude");
    GameObject[] citizens = Active("walkingCitizenPool");
    Assert.True(citizens.Length >= 2);
    GameObject building = Active("buildingMainPool").First();
    Bounds wall = building.GetComponent<Collider>().bounds;
    // toStreet points from the building's side toward x 0, so the citizen is placed 1 unit outside
    // the wall, facing the building.
    float toStreet = -Mathf.Sign(building.transform.position.x);
    GameObject blocked = citizens[0], free = citizens[1];
    blocked.transform.position = new Vector3(building.transform.position.x + toStreet * (wall.extents.x + 1f), 0f, building.transform.position.z);
    blocked.transform.rotation = Quaternion.Euler(0f, toStreet > 0 ? -90f : 90f, 0f);
    free.transform.position = new Vector3(0f, 0f, 20f);
    free.transform.rotation = Quaternion.identity;

    // After 2 seconds the blocked citizen has turned 60 to 180 degrees without entering the wall.
    // The free one keeps heading 0 and walks 0.9 to 2.1 units.
    Host.RunSeconds(2f);
    float turned = Turn(toStreet > 0 ? -90f : 90f, blocked.transform.eulerAngles.y);
    Assert.InRange(turned, 60f, 180f);
    Assert.False(wall.Intersects(blocked.GetComponent<Collider>().bounds), "walked into the building");
    Assert.Equal(0f, Turn(0f, free.transform.eulerAngles.y), 3);
    Assert.InRange(free.transform.position.z, 20.9f, 22.1f);
  }

  [Fact]
  public void TheCarKnocksSidewalkObjectsAwayAtACostOfEnergy()
  {
    Random.InitState(7);
    StartIn("Delivery Dude");
    Assert.True(Game.Tap("Instruction Button"));
    RunUntil(() => Player.transform.position.z > 1f, 300);
    EnergyBar bar = Object.FindObjectOfType<EnergyBar>();
    float energy = Field<Vector3>(bar, "energy").x;
    GameObject tree = Active("treePool").First();
    Renderer look = tree.GetComponent<Renderer>();
    Material own = look.material;
    tree.transform.position = new Vector3(Player.transform.position.x, 0f, Player.transform.position.z + 3f);

    RunUntil(() => Field<bool>(tree.GetComponent<SidewalkAccessory>(), "crashed"), 60);
    Host.Run(1);
    // One frame after the crash the tree flies upward, shows Crash Flash and has cost more than
    // 0.2 energy. 0.2 seconds later its own material is back.
    Assert.True(tree.GetComponent<Rigidbody>().velocity.y > 0f);
    Assert.Equal("Crash Flash", look.sharedMaterial.name);
    Assert.True(Field<Vector3>(bar, "energy").x < energy - 0.2f);
    Host.RunSeconds(0.2f);
    Assert.Same(own, look.sharedMaterial);

    // A citizen knocked down walks as any other when the pool gives it out again.
    GameObject citizen = Active("walkingCitizenPool").First();
    citizen.transform.position = new Vector3(Player.transform.position.x, 0f, Player.transform.position.z + 3f);
    RunUntil(() => Field<bool>(citizen.GetComponent<CitizenMovement>(), "crashed"), 60);
    // The knocked citizen is deactivated and placed 30 units ahead, facing forward. Within a
    // second it is still active and has moved at most 1.1 units.
    citizen.SetActive(false);
    Vector3 start = new Vector3(0f, 0f, Player.transform.position.z + 30f);
    citizen.transform.position = start;
    citizen.transform.rotation = Quaternion.identity;
    citizen.SetActive(true);
    Host.RunSeconds(1f);
    Assert.True(citizen.activeSelf);
    Assert.InRange(Vector3.Distance(start, citizen.transform.position), 0f, 1.1f);
  }
}
