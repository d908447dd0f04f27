/*
 * Table citizen whose Food object is shown on each enable and hidden when a delivery lands nearby.
 */
using UnityEngine;

public class FoodTable : CitizenDestination
{
    [SerializeField]
    private GameObject Food;

	protected override void OnEnable()
	{
        base.OnEnable();

        Food.SetActive(true);
	}

	protected override void Animate()
    {
        Food.SetActive(false);
    }
}
