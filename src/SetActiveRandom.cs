/*
 * When enabled, moves one random object from the list to this transform and turns it on, and when
 * disabled turns that object off again; an empty list does nothing.
 */
using UnityEngine;

public class SetActiveRandom : MonoBehaviour
{
    [SerializeField]
    private GameObject[] RandomGameObjects;

    /// <summary>
    /// Stays -1 until an object is chosen, which keeps OnDisable from indexing the list when
    /// nothing was turned on.
    /// </summary>
    private int currentRandomObject = -1;

    void OnEnable()
    {
        if (RandomGameObjects.Length > 0)
        {
            currentRandomObject = UnityEngine.Random.Range(0, RandomGameObjects.Length);
            RandomGameObjects[currentRandomObject].transform.position = transform.position;
            RandomGameObjects[currentRandomObject].transform.rotation = transform.rotation;
            RandomGameObjects[currentRandomObject].SetActive(true);
        }
    }
    void OnDisable()
    {
        if (currentRandomObject != -1 && RandomGameObjects[currentRandomObject] != null)
        {
            RandomGameObjects[currentRandomObject].SetActive(false);
        }
    }
}
