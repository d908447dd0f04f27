/*
 * Spawns pooled scooters at its own position and rotation after random waits of 5 to 15 seconds.
 * It spawns only while the count of scooters, shared across all spawners, is below maxScooters. No
 * spawn happens while a scooter-tagged collider is inside its trigger, and optionally the timer
 * pauses while the spawner is on screen.
 */
using UnityEngine;

public class ScooterSpawner : MonoBehaviour
{
	const float minSpawnTime = 5.0f;
	const float maxSpawnTime = 15.0f;
	private float timer;
	private float spawnTime;
	[SerializeField]
	private int maxScooters = 25;
	static int NumberOfScooters = 0;
	[SerializeField]
	bool SpawnOnlyWhenNotVisible;

	public static void DecrementNumberOfScooters() { NumberOfScooters--; }
	/// <summary>
	/// Counts the scooter-tagged colliders now inside the trigger; any non-zero count holds back
	/// spawning.
	/// </summary>
	int isClearToSpawn = 0;

	Vector3 screenPoint;

    void Start ()
	{
		// Starting the timer at 5 shortens the first wait: with a spawnTime of 12, the first spawn
		// comes 7 seconds in.
		timer = minSpawnTime;
		spawnTime = Random.Range(minSpawnTime, maxSpawnTime);
	}

    void OnDisable()
    {
    	isClearToSpawn = 0;
    }

    void Update ()
	{
		// don't waste cycles spawning another scooter if you don't have to
		if(SpawnOnlyWhenNotVisible && IsSpawnerVisible())
			return;

		// The return comes before the timer advances, so time spent on screen doesn't count toward
		// the next spawn.
		timer += Time.deltaTime;

		if(timer > spawnTime && isClearToSpawn == 0)
		{
			timer = 0.0f;
			spawnTime = Random.Range(minSpawnTime, maxSpawnTime);
			
            if(NumberOfScooters < maxScooters)
			{
                GameObject scooter = ObjectPools.CurrentObjectPool.ScooterPool.GetPooledObject();

                if(scooter != null)
			    {
				    scooter.transform.position = transform.position;
				    scooter.transform.rotation = transform.rotation;
				    scooter.SetActive(true);
                    
				    NumberOfScooters++;
			    }
			}
		}
	}

    void OnTriggerEnter(Collider other)
    {
    	if(other.tag == "Scooter")
    	{
    		isClearToSpawn++;
    	}
    }

    void OnTriggerExit(Collider other)
    {
    	if(other.tag == "Scooter")
    	{
    		isClearToSpawn--;
    	}	
    }

    bool IsSpawnerVisible()
    {
		screenPoint = Camera.main.WorldToViewportPoint(transform.position);
    	// The 0.1 margin counts points just off screen as visible, for example a viewport x of
    	// 1.05.
    	bool onScreen = screenPoint.x > -0.1f && screenPoint.x < 1.1f && screenPoint.y > -0.1f && screenPoint.y < 1.1f;
    	return onScreen;
    }
}
