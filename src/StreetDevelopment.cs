/*
 * Each time the block is enabled, passes the parent street block's current development value to
 * every BuildingLotSelector beneath this object.
 */
using UnityEngine;

public class StreetDevelopment : MonoBehaviour
{
    private StreetBlock parentStreetBlock;
    private BuildingLotSelector[] buildingLots;
    private void Awake()
    {
        parentStreetBlock = transform.parent.GetComponent<StreetBlock>();
        buildingLots = GetComponentsInChildren<BuildingLotSelector>();
    }

    void OnEnable()
    {
        for(int i = 0; i < buildingLots.Length; i++)
            buildingLots[i].SetDevelopment(parentStreetBlock.Development);
    }
}
