/*
 * Builds one upper story of a building and stacks the next one on top of it. On enable it picks a
 * random story mesh, a balcony mesh painted with this story's material when the entry allows it,
 * and shows the clothing hanger one time in eight when that is allowed. The parent calls SetLevel
 * first and then SetDevelopment, which rolls against development to spawn either another story
 * (given level + 1 and the same development) or a roof; level 2 always gets a roof. Each story
 * deactivates the piece it spawned when it is disabled, so disabling the bottom of a stack clears
 * all of it.
 */
using System;
using UnityEngine;

public class BuildingStorySelector : MonoBehaviour
{
    private MeshFilter myMeshFilter;
    private MeshRenderer myMeshRenderer;
    /// <summary>
    /// One story variant and which random extras it may carry.
    /// </summary>
    [Serializable]    
    public class BuildingLevel
    {
        public Mesh BuildingStory;
        public bool RandomizeBalcony;
        public bool RandomizeClothingHanger;
    }
    [SerializeField]
    private BuildingLevel[] BuildingStories;

    [SerializeField]
    private Mesh[] Balconies;
    [SerializeField]
    private MeshFilter Balcony;
    [SerializeField]
    private MeshRenderer ClothingHanger;

    private int level;
    private GameObject currentUpperLevel;
    private float development = 0.5f;

    void Awake()
    {        
        myMeshFilter = GetComponent<MeshFilter>();
        myMeshRenderer = GetComponent<MeshRenderer>();
    }
    void OnEnable()
    {
        int randomStory = UnityEngine.Random.Range(0, BuildingStories.Length);
        myMeshFilter.mesh = BuildingStories[randomStory].BuildingStory;

        // Checking Length means an empty balcony list leaves the balcony blank instead of failing.
        if (BuildingStories[randomStory].RandomizeBalcony && Balconies.Length > 0)
        {
            Balcony.mesh = Balconies[UnityEngine.Random.Range(0, Balconies.Length)];
            Balcony.GetComponent<MeshRenderer>().material = myMeshRenderer.material;
        }
        else
        {
            // Clears a balcony left from an earlier use of this pooled story.
            Balcony.mesh = null;
        }

        if(BuildingStories[randomStory].RandomizeClothingHanger)
        {
            // Range(0, 8) yields 0 to 7, so the hanger shows with a 1 in 8 chance.
            if(UnityEngine.Random.Range(0, 8) == 0)
            {
                ClothingHanger.enabled = true;
            }
            else
            {
                ClothingHanger.enabled = false;
            }
        }
        else
        {
            ClothingHanger.enabled = false;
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

    public void SetLevel(int level)
    {
        this.level = level;
    }
    public void SetDevelopment(float development)
    {
        this.development = development;

        // if it is the first or second level of a building it can either spawn another building level or a rooftop randomly
        if (level == 0 || level == 1)
        {
            // At the default 0.5, a stack started at level 0 reaches level 2 with chance 0.5 × 0.5
            // = 0.25; otherwise a roof caps it lower.
            if (UnityEngine.Random.Range(0.0f, 1.0f) < development)
            {
                SpawnStory();
            }
            else
            {
                SpawnRooftop();
            }
        }
        // if it is the third level of a building it will spawn a single rooftop
        if (level == 2)
        {            
            // Level 2 is the top story, so it always takes a roof; a level above 2 spawns nothing.
            SpawnRooftop();
        }
    }

    private void SpawnStory()
    {
        currentUpperLevel = ObjectPools.CurrentObjectPool.BuildingStoryPool.GetPooledObject();
        // If the story pool is empty, nothing is placed here, so the stack ends without a roof.
        if (currentUpperLevel != null)
        {
            Vector3 v = transform.position;
            v.y += myMeshFilter.mesh.bounds.size.y;
            currentUpperLevel.transform.position = v;
            currentUpperLevel.transform.rotation = transform.rotation;
            currentUpperLevel.GetComponent<MeshRenderer>().material = myMeshRenderer.material;
            currentUpperLevel.SetActive(true);

            BuildingStorySelector stackScript = currentUpperLevel.GetComponent<BuildingStorySelector>();
            // The new story runs its own SetDevelopment at once, so the whole stack is built
            // within this one call.
            stackScript.SetLevel(level + 1);
            stackScript.SetDevelopment(development);
        }
    }
    private void SpawnRooftop()
    {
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
