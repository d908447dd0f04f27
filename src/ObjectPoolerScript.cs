/*
 * A fixed set of prebuilt objects, all deactivated on Awake. GetPooledObject hands out the first
 * inactive object found, searching round-robin from where the last search stopped. It returns null
 * after one full lap with none free, and the caller activates the object it receives.
 */
using UnityEngine;

public class ObjectPoolerScript : MonoBehaviour 
{
	[SerializeField] private GameObject[] PooledObjects;

	private int currentIterator;

	private void Awake()
	{
		for (int i = 0; i < PooledObjects.Length; i++)
		{
			PooledObjects[i].SetActive(false);
		}
	}
	
	public GameObject GetPooledObject()
	{
		// A search makes at most one check per object: with 4 objects and the iterator at 2, it
		// checks 2, 3, 0 and then 1.
		for (int i = 0; i < PooledObjects.Length; i++)
		{
			if (!PooledObjects[currentIterator].activeInHierarchy)
			{
				int tempIterator = currentIterator;
				// Moves past the object handed out, so the next request starts at the following
				// slot.
				IncreaseIterator();
				return PooledObjects[tempIterator];
			}
			else
			{
				IncreaseIterator();
			}
		}

		return null;
	}

	private void IncreaseIterator()
	{
		currentIterator++;
		if (currentIterator >= PooledObjects.Length)
		{
			currentIterator = 0;
		}
	}
}
