/*
 * Places pooled destination boxes ahead of the player on a physics-step timer, alternating between
 * a left pool and a right pool. Its own position flips x sign every step. It moves 3.2 forward in
 * z whenever the player comes within 20 of it, with an extra 5.6 after every eighth move. Spawning
 * runs only while isEnabled is true, which game start, finished deliveries and another life set,
 * and reaching a destination or energy depletion clear. Boxes also wait while anything overlaps
 * the spawner's trigger. The player object is looked up in StartGameAction.
 */
using UnityEngine;


public class DestinationBoxSpawner : MonoBehaviour
{
    private float spawnTimer;
    private float spawnRate;
    /// <summary>
    /// The first box comes after 2 seconds of enabled time, and later ones every 3.
    /// </summary>
    private const float firstSpawn = 2f;
    private const float nextSpawn = 3f;
    private const float distanceOffset = 20f;

    private Vector3 position;

    private GameObject player;

    /// <summary>
    /// Counts colliders currently inside the trigger. A box spawns only when this is zero.
    /// </summary>
    private int collisionCounter;

    private bool isEnabled;

    private int blockCounter;

    private void OnEnable()
    {
        StartGame.OnTransitionIn += StartGameAction;
        DestinationBox.OnDestinationReached += DisableSpawner;
        Player.OnFinishedDelivery += EnableSpawner;
        EnergyBar.OnCrashDepleted += DisableSpawner;
        EnergyBar.OnEnergyDepleted += DisableSpawner;
        EnergyBar.OnAnotherLife += EnableSpawner;
    }

    private void OnDisable()
    {
        StartGame.OnTransitionIn -= StartGameAction;
        DestinationBox.OnDestinationReached -= DisableSpawner;
        Player.OnFinishedDelivery -= EnableSpawner;
        EnergyBar.OnCrashDepleted -= DisableSpawner;
        EnergyBar.OnEnergyDepleted -= DisableSpawner;
        EnergyBar.OnAnotherLife -= EnableSpawner;
    }

    private void DisableSpawner()
    {
        isEnabled = false;
    }

    /// <summary>
    /// This overload matches the DestinationReachedAction signature so it can subscribe to
    /// OnDestinationReached.
    /// </summary>
    private void DisableSpawner(Vector3 destinationPosition)
    {
        isEnabled = false;
    }

    private void EnableSpawner()
    {
        isEnabled = true;
    }

    private void StartGameAction()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        isEnabled = true;
    }

    void Start()
    {
        spawnTimer = 0f;
        spawnRate = firstSpawn;

        // position starts at zero, so y becomes 0.2.
        position.y += 0.2f;
        position.z = -11.2f;
        position.x = -3.85f;

        blockCounter = 0;
    }

    void FixedUpdate()
    {
        if (!isEnabled)
        {
            return;
        }

        if (spawnTimer > spawnRate && collisionCounter == 0)
        {
            // Subtracting instead of zeroing keeps leftover time. A timer at 2.05 with rate 2
            // carries 0.05 into the next 3-second wait.
            spawnTimer -= spawnRate;
            spawnRate = nextSpawn;

            // transform.position got this same x at the end of the previous step, so the chosen
            // pool side matches where the clone is placed.
            if (position.x < 0.0f)
            {
                GameObject clone = ObjectPools.CurrentObjectPool.DestinationBoxLeft.GetPooledObject();
                if (clone != null)
                {
                    clone.transform.position = transform.position;
                    clone.transform.rotation = transform.rotation;
                    clone.SetActive(true);
                }
            }
            else
            {
                GameObject clone = ObjectPools.CurrentObjectPool.DestinationBoxRight.GetPooledObject();
                if (clone != null)
                {
                    clone.transform.position = transform.position;
                    clone.transform.rotation = transform.rotation;
                    clone.SetActive(true);
                }
            }
        }

        spawnTimer += Time.fixedDeltaTime;

        position.x *= -1.0f; // This reverses x position everytime through

        // The spawner steps ahead once the player's z passes its own z minus 20. Starting at
        // -11.2, the first step comes when the player passes -31.2.
        if (player.transform.position.z > position.z - distanceOffset)
        {
            position.z += 3.2f;
            ++blockCounter;

            // Every eighth step adds a 5.6 gap, so eight blocks span 8 × 3.2 + 5.6 = 31.2 units.
            if (blockCounter == 8)
            {
                blockCounter = 0;
                position.z += 5.6f;
            }
        }

        transform.position = position;
    }

    private void OnTriggerEnter(Collider other)
    {
        ++collisionCounter;
    }

    private void OnTriggerExit(Collider other)
    {
        --collisionCounter;
    }
}
