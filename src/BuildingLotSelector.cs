/*
 * Dresses a pooled street lot each time it is enabled. With probability development × 1.85 it
 * shows the first lot mesh and, if spawnBuilding is set, takes a ground floor from the pool and
 * stands it on the lot. Otherwise it shows one of the other lot meshes and turns on either the
 * planters or the fences. SetDevelopment must run before the lot is enabled for the value to
 * affect that roll, and the value is passed on to the ground floor so the stories above it use it
 * too. Disabling deactivates the spawned floor and hides both divider objects.
 */
using UnityEngine;

public class BuildingLotSelector : MonoBehaviour
{
    /// <summary>
    /// Scales development into the chance of a built lot. At the default 0.5 the threshold is
    /// 0.925, so about 92.5% of lots get mesh 0, and any development of about 0.54 or more makes a
    /// built lot certain.
    /// </summary>
    private const float lotDevelopmentOffset = 1.85f;
    [SerializeField]
    private Mesh[] BuildingLots;
    private float development = 0.5f;

    private MeshFilter myMeshFilter;
    private GameObject currentBuildingMain;

    [SerializeField]
    private bool spawnBuilding;
    [SerializeField]
    private GameObject Planters;
    [SerializeField]
    private GameObject Fences;

    void Awake()
    {
        myMeshFilter = GetComponent<MeshFilter>();
    }
    void OnEnable()
    {
        if (UnityEngine.Random.Range(0.0f, 1.0f) < (development * lotDevelopmentOffset))
        {
            myMeshFilter.mesh = BuildingLots[0];

            if (spawnBuilding)
            {
                SpawnBuildingMain();
            }
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so this picks an index from 1 to
            // Length-1 and never the built-lot mesh 0; the array needs at least two meshes.
            myMeshFilter.mesh = BuildingLots[UnityEngine.Random.Range(1, BuildingLots.Length)];
            SpawnDividers();
        }
    }

    void OnDisable()
    {
        if (currentBuildingMain != null)
        {
            currentBuildingMain.SetActive(false);
            // Cleared so a later disable of this lot leaves that floor alone once it may be in use
            // elsewhere.
            currentBuildingMain = null;
        }
        if (Planters != null)
        {
            Planters.SetActive(false);
        }
        if (Fences != null)
        {
            Fences.SetActive(false);
        }
    }

    public void SetDevelopment(float development)
    {
        this.development = development;
    }

    private void SpawnBuildingMain()
    {
        // The pool can return null when it has nothing free, and then no building is placed.
        currentBuildingMain = ObjectPools.CurrentObjectPool.BuildingMainPool.GetPooledObject();

        if (currentBuildingMain != null)
        {
            Vector3 v = transform.position;
            // Raises the floor by the lot mesh's height so it sits on top of the lot rather than
            // inside it.
            v.y += myMeshFilter.mesh.bounds.size.y;
            currentBuildingMain.transform.position = v;
            currentBuildingMain.transform.rotation = transform.rotation;
            currentBuildingMain.SetActive(true);

            currentBuildingMain.GetComponent<BuildingMainSelector>().SetDevelopment(development);
        }
    }

    private void SpawnDividers()
    {
        // Range(0, 2) yields 0 or 1, giving planters or fences with equal chance.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            SpawnPlanters();
        }
        else
        {
            SpawnFences();
        }
    }
    private void SpawnPlanters()
    {
        Planters.SetActive(true);
    }
    private void SpawnFences()
    {
        Fences.SetActive(true);
    }
}
