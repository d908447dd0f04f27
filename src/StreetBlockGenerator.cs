/*
 * Builds an endless street by recycling a fixed set of street blocks. Each time the player passes
 * another 31.2 units in z, the next block in turn moves 31.2 units past the last placed position
 * and is re-enabled. Development drifts by up to 0.25 per move and stays within 0.2..1.
 */
using UnityEngine;

public class StreetBlockGenerator : MonoBehaviour
{
    const float threshold = 10.0f * 3.12f;
    public float Development;
    [SerializeField]
    private GameObject[] StreetBlocks;
    GameObject player;
    float currentPlayerThreshold;
    Vector3 streetBlockPosition;
    int currentStreetBlockIndex = 0;

    void Awake()
    {
        Development = Random.Range(0.2f, 1.0f);
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        currentPlayerThreshold = threshold;
        // The first moved block lands at z 124.8, when the player passes z 31.2.
        streetBlockPosition = new Vector3(0, 0, threshold * 3f);
    }

    void Update()
    {
        if(player == null)
            return;

        // Only one block moves per frame, even if the player crosses more than one threshold in
        // that frame.
        if(player.transform.position.z > currentPlayerThreshold)
        {
            // Use development to randomly increase or decrease
            Development += Random.Range(-0.25f, 0.25f);
            Development = Mathf.Clamp(Development, 0.2f, 1.0f);
            
            currentPlayerThreshold += threshold;
            streetBlockPosition.z += threshold;
            // Move the StreetBlock that was in the back of the line to help build our path
            StreetBlocks[currentStreetBlockIndex].SetActive(false);
            // Moving the block between the disable and the enable re-runs its OnEnable handlers,
            // so its spawners and lots rebuild using the new development.
            StreetBlocks[currentStreetBlockIndex].transform.position = streetBlockPosition;
            StreetBlocks[currentStreetBlockIndex].SetActive(true);

            currentStreetBlockIndex++;

            if(currentStreetBlockIndex >= StreetBlocks.Length)
                currentStreetBlockIndex = 0;
        }
    }
}
