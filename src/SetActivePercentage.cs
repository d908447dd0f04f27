/*
 * When enabled, turns on one random object from the list with probability PercentageActive,
 * compared against Random.value in 0 to 1, and turns that same object off when disabled.
 */
using UnityEngine;

public class SetActivePercentage : MonoBehaviour
{
    [SerializeField]
    private GameObject[] RandomObjects;
    [SerializeField]
    private float PercentageActive;
    /// <summary>
    /// -1 means no object was turned on this time.
    /// </summary>
    private int current = -1;

    void OnEnable()
    {
        if (UnityEngine.Random.value < PercentageActive)
        {
            current = UnityEngine.Random.Range(0, RandomObjects.Length);
            RandomObjects[current].SetActive(true);
        }
    }
    void OnDisable()
    {
        if (current != -1 && RandomObjects[current] != null)
        {
            RandomObjects[current].SetActive(false);
            // Reset so a later disable does nothing unless a new object was turned on.
            current = -1;
        }
    }
}
