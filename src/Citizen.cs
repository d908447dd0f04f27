/*
 * Gives a pooled citizen a random look on each enable by activating one random child object from
 * each of the hair, shirt and pants arrays. The chosen indices are stored so OnDisable deactivates
 * the same objects, leaving all of them off for a fresh pick on the next enable.
 */
using UnityEngine;

public class Citizen : MonoBehaviour
{
    [SerializeField]
    private GameObject[] HairStyles;

    [SerializeField]
    private GameObject[] Shirts;

    [SerializeField]
    private GameObject[] Pants;

	/// <summary>
	/// -1 means nothing was picked because the array was empty; OnDisable skips that slot.
	/// </summary>
	private int currentHair = -1;
    private int currentShirt = -1;
	private int currentPants = -1;

    private void OnEnable ()
    {
        // Guards the pick because Random.Range(0, 0) returns 0, which would index past an empty
        // array.
        if (HairStyles.Length > 0)
        {
            currentHair = UnityEngine.Random.Range(0, HairStyles.Length);
            HairStyles[currentHair].SetActive(true);
        }

        if (Shirts.Length > 0)
        {
            currentShirt = UnityEngine.Random.Range(0, Shirts.Length);
            Shirts[currentShirt].SetActive(true);
        }

        if (Pants.Length > 0)
        {
            currentPants = UnityEngine.Random.Range(0, Pants.Length);
            Pants[currentPants].SetActive(true);
        }
	}
	
	private void OnDisable ()
    {
        // The null test skips an entry that is unassigned or has been destroyed.
        if ((currentHair != -1) && (HairStyles[currentHair] != null))
        {
            HairStyles[currentHair].SetActive(false);
        }

        if ((currentShirt != -1) && (Shirts[currentShirt] != null))
        {
            Shirts[currentShirt].SetActive(false);
        }

        if ((currentPants != -1) && (Pants[currentPants] != null))
        {
            Pants[currentPants].SetActive(false);
        }
    }
}
