/*
 * Builds the ground floor of a building and decides what sits above it. On enable it picks a
 * random floor mesh and, when that entry is flagged for one, a random storefront mesh.
 * SetDevelopment, which BuildingLotSelector calls after activating the floor, then rolls once
 * against development to stack either a first story or a roof from the pools at this floor's
 * height, both sharing this floor's material. The spawned piece is kept in currentUpperLevel and
 * deactivated when this floor is disabled, and each story does the same for the piece above it, so
 * the whole stack is cleared.
 */
using System;
using UnityEngine;

public class BuildingMainSelector : MonoBehaviour
{
    /// <summary>
    /// Pairs a floor mesh with whether a storefront overlay should be shown on it.
    /// </summary>
    [Serializable]
    public class BuildingMainFloor
    {
        public Mesh MainFloor;
        public bool HasStoreFront;
    }

    [SerializeField]
    private BuildingMainFloor[] BuildingMainFloors;
    [SerializeField]
    private Mesh[] StoreFronts;
    private float development = 0.5f;

    private MeshFilter myMeshFilter;
    [SerializeField]
    private MeshFilter StoreFront;
    private MeshRenderer myMeshRenderer;
    private GameObject currentUpperLevel;

    void Awake()
    {
        myMeshFilter = GetComponent<MeshFilter>();
        myMeshRenderer = GetComponent<MeshRenderer>();
    }
    void OnEnable()
    {
        int randomMainFloor = UnityEngine.Random.Range(0, BuildingMainFloors.Length);
        myMeshFilter.mesh = BuildingMainFloors[randomMainFloor].MainFloor;

        if (BuildingMainFloors[randomMainFloor].HasStoreFront)
        {
            StoreFront.mesh = StoreFronts[UnityEngine.Random.Range(0, StoreFronts.Length)];
        }
        else
        {
            // Clears a storefront left over from an earlier use of this pooled floor.
            StoreFront.mesh = null;
        }
    }
    void OnDisable()
    {
        if (currentUpperLevel != null)
        {
            currentUpperLevel.SetActive(false);
            currentUpperLevel = null;
        }
    }

    public void SetDevelopment(float development)
    {
        this.development = development;

        // Higher development gives taller buildings; at 0.5 a story and a roof are equally likely.
        if (UnityEngine.Random.Range(0.0f, 1.0f) < development)
        {
            SpawnStory();
        }
        else
        {
            SpawnRoofTop();
        }
    }

    private void SpawnStory()
    {
        currentUpperLevel = ObjectPools.CurrentObjectPool.BuildingStoryPool.GetPooledObject();

        if (currentUpperLevel != null)
        {
            Vector3 v = transform.position;
            v.y += myMeshFilter.mesh.bounds.size.y;
            currentUpperLevel.transform.position = v;
            currentUpperLevel.transform.rotation = transform.rotation;
            // Gives the story this floor's material so the building's colour stays the same up the
            // stack.
            currentUpperLevel.GetComponent<MeshRenderer>().material = myMeshRenderer.material;
            currentUpperLevel.SetActive(true);

            // The level is set before development because BuildingStorySelector.SetDevelopment
            // reads it to decide whether to keep stacking; level 0 still allows two more stories
            // above.
            currentUpperLevel.GetComponent<BuildingStorySelector>().SetLevel(0);
            currentUpperLevel.GetComponent<BuildingStorySelector>().SetDevelopment(development);
        }
        else
        {
            // we are ready to spawn but we already have the maximum amount of apartment/office buildings, so spawn roof tops
            SpawnRoofTop();
        }
    }
    private void SpawnRoofTop()
    {
        // Range(0, 6) yields 0 to 5, so one building in six is left with no roof piece.
        if (UnityEngine.Random.Range(0, 6) == 0)
        {
            return;
        }

        currentUpperLevel = ObjectPools.CurrentObjectPool.BuildingRoofPool.GetPooledObject();

        if (currentUpperLevel != null)
        {
            Vector3 v = transform.position;
            v.y += myMeshFilter.mesh.bounds.size.y;
            currentUpperLevel.transform.position = v;
            currentUpperLevel.transform.rotation = transform.rotation;
            // The roof piece may have no renderer, so the material copy is guarded.
            MeshRenderer mr = currentUpperLevel.GetComponent<MeshRenderer>();

            if (mr != null)
            {
                mr.material = myMeshRenderer.material;
            }
            currentUpperLevel.SetActive(true);
        }
    }
}
