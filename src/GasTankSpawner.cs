/*
 * Spawns pooled gas tanks at a random x, 22 units ahead of the player in z, every spawnRate
 * seconds. At Start it also places two tanks near the origin. It runs only while isEnabled is
 * true, which game start, finished deliveries and another life set, and reaching a destination or
 * energy depletion clear. Each finished delivery lengthens the interval by spawnRateIncrease, up
 * to 3 seconds. No tank spawns while something overlaps its trigger.
 */
using UnityEngine;

public class GasTankSpawner : MonoBehaviour
{
    private float spawnTimer;
    private float spawnRate;
    private const float distanceOffset = 22f;

    private Vector3 position;

    private GameObject player;

    private int collisionCounter;

    private bool isEnabled;

    [SerializeField]
    private float heightOffset;

    [SerializeField]
    private float initialSpawnRate = 1f;

    [SerializeField]
    private float spawnRateIncrease = 0.04f;

    private void OnEnable()
    {
        Player.OnStartGame += StartGameAction;
        DestinationBox.OnDestinationReached += DisableSpawner;
        Player.OnFinishedDelivery += EnableSpawner;
        EnergyBar.OnCrashDepleted += DisableSpawner;
        EnergyBar.OnEnergyDepleted += DisableSpawner;
        EnergyBar.OnAnotherLife += EnableSpawner;

        // OnFinishedDelivery both re-enables the spawner and lengthens its interval.
        Player.OnFinishedDelivery += DecreaseSpawnRate;
    }

    private void OnDisable()
    {
        Player.OnStartGame -= StartGameAction;
        DestinationBox.OnDestinationReached -= DisableSpawner;
        Player.OnFinishedDelivery -= EnableSpawner;
        EnergyBar.OnCrashDepleted -= DisableSpawner;
        EnergyBar.OnEnergyDepleted -= DisableSpawner;
        EnergyBar.OnAnotherLife -= EnableSpawner;

        Player.OnFinishedDelivery -= DecreaseSpawnRate;
    }

    private void DisableSpawner(Vector3 destinationPosition)
    {
        DisableSpawner();
    }

    private void DisableSpawner()
    {
        isEnabled = false;
    }

    private void DecreaseSpawnRate()
    {
        // This adds to the interval, so tanks grow rarer. From 1 with steps of 0.04, the interval
        // reaches the 3-second cap after 50 deliveries.
        spawnRate += spawnRateIncrease;

        if (spawnRate > 3f)
        {
            spawnRate = 3f;
        }
    }

    private void EnableSpawner()
    {
        isEnabled = true;
    }

    private void StartGameAction()
    {
        isEnabled = true;

        player = GameObject.FindGameObjectWithTag("Player");

        position = player.transform.position;
        position.y += heightOffset;
        position.z += distanceOffset;

        // The timer starts equal to the rate, so the first tank comes on the next enabled frame,
        // once any time is added.
        spawnTimer = spawnRate;
    }

    void Start()
    {
        spawnRate = initialSpawnRate;

        // SPAWN 2 at Start
        Vector3 position = new Vector3(UnityEngine.Random.Range(-3f, 3f), heightOffset, UnityEngine.Random.Range(0f, 10f));

        GameObject clone = ObjectPools.CurrentObjectPool.EnergyPool.GetPooledObject();
        // The second tank is requested only if the pool supplied the first.
        if (clone != null)
        {
            clone.transform.position = position;
            clone.transform.rotation = transform.rotation;
            clone.SetActive(true);

            position.x = UnityEngine.Random.Range(-3f, 3f);
            position.z += 8f;

            clone = ObjectPools.CurrentObjectPool.EnergyPool.GetPooledObject();
            if (clone != null)
            {
                clone.transform.position = position;
                clone.transform.rotation = transform.rotation;
                clone.SetActive(true);
            }
        }
    }

    void Update()
    {
        if (!isEnabled)
        {
            return;
        }

        spawnTimer += Time.deltaTime;

        // The spawner tracks the player's z every frame and picks a fresh random x between -4.8
        // and 4.8 each frame, even when nothing spawns.
        position.z = player.transform.position.z;
        position.z += distanceOffset;
        position.x = Random.Range(-4.8f, 4.8f);

        transform.position = position;
        if (spawnTimer > spawnRate && collisionCounter == 0)
        {
            // Leftover time carries over instead of being discarded.
            spawnTimer -= spawnRate;

            GameObject clone = ObjectPools.CurrentObjectPool.EnergyPool.GetPooledObject();
            if (clone != null)
            {
                clone.transform.position = transform.position;
                clone.transform.rotation = transform.rotation;
                clone.SetActive(true);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // The counter goes up on each entry and down on each exit. Spawning waits while it is
        // above zero.
        ++collisionCounter;
    }

    private void OnTriggerExit(Collider other)
    {
        --collisionCounter;
    }
}
