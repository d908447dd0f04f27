/*
 * On each enable, with a 1 in 3 chance, takes a tree from the pool and sets it at this object's
 * position and rotation; a null from the pool skips it.
 */
using UnityEngine;

public class SpawnTree : MonoBehaviour
{
    private GameObject currentTree;

    void OnEnable()
    {
        if (Random.Range(0, 3) == 0) // 33% chance to grab a tree
        	Spawn();
    }

    void Spawn()
    {
        currentTree = ObjectPools.CurrentObjectPool.TreePool.GetPooledObject();

        if(currentTree != null)
        {
            currentTree.transform.position = transform.position;
            currentTree.transform.rotation = transform.rotation;
            currentTree.SetActive(true);
        }
    }
}
