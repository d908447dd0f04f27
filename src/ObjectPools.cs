/*
 * A scene registry that exposes inspector-assigned pools through read-only properties. A static
 * reference is set in Awake, so other code reaches a pool as
 * ObjectPools.CurrentObjectPool.HeartPool.
 */
using UnityEngine;

public class ObjectPools : MonoBehaviour 
{
	/// <summary>
	/// Holds the most recently awakened instance and is never cleared here, so code running before
	/// that Awake sees whatever was there before.
	/// </summary>
	public static ObjectPools CurrentObjectPool;

	#region Citizens
	/// <summary>
	/// Pools for citizens, scooters and the left and right delivery destination boxes.
	/// </summary>
	[SerializeField] private ObjectPoolerScript walkingCitizenPool;
	[SerializeField] private ObjectPoolerScript deliveryCitizenPool;
	[SerializeField] private ObjectPoolerScript destinationBoxLeft;
	[SerializeField] private ObjectPoolerScript destinationBoxRight;
	[SerializeField] private ObjectPoolerScript scooterPool;
	[SerializeField] private ObjectPoolerScript ridingCitizenPool;
	[SerializeField] private ObjectPoolerScript passengerCitizenPool;
	#endregion

	#region Resources
	/// <summary>
	/// Pool for energy pickups.
	/// </summary>
	[SerializeField] private ObjectPoolerScript energyPool;
	#endregion

	#region ApartmentBlockBlocks
	/// <summary>
	/// Pools for building sections, street furniture and audio sources.
	/// </summary>
	[SerializeField] private ObjectPoolerScript buildingMainPool;
	[SerializeField] private ObjectPoolerScript buildingStoryPool;
	[SerializeField] private ObjectPoolerScript buildingRoofPool;
	[SerializeField] private ObjectPoolerScript streetLightPool;
	[SerializeField] private ObjectPoolerScript sideWalkPool;
	[SerializeField] private ObjectPoolerScript foodStandPool;
	[SerializeField] private ObjectPoolerScript treePool;
	[SerializeField] private ObjectPoolerScript busStopPool;
	[SerializeField] private ObjectPoolerScript planterPool;
	[SerializeField] private ObjectPoolerScript fencePool;
	[SerializeField] private ObjectPoolerScript audioSourcePool;
	#endregion

	#region Heart
	/// <summary>
	/// Hearts spawned by the cyclist come from this pool.
	/// </summary>
	[SerializeField] private ObjectPoolerScript heartPool;
	#endregion

	/// <summary>
	/// Every property returns its field as assigned in the inspector, and none of them creates a
	/// pool.
	/// </summary>
	public ObjectPoolerScript WalkingCitizenPool
	{
		get { return walkingCitizenPool; }
	}

	public ObjectPoolerScript DeliveryCitizenPool
	{
		get { return deliveryCitizenPool; }
	}

	public ObjectPoolerScript DestinationBoxLeft
	{
		get { return destinationBoxLeft; }
	}

	public ObjectPoolerScript DestinationBoxRight
	{
		get { return destinationBoxRight; }
	}

	public ObjectPoolerScript ScooterPool
	{
		get { return scooterPool; }
	}

	public ObjectPoolerScript RidingCitizenPool
	{
		get { return ridingCitizenPool; }
	}

	public ObjectPoolerScript PassengerCitizenPool
	{
		get { return passengerCitizenPool; }
	}

	public ObjectPoolerScript EnergyPool
	{
		get { return energyPool; }
	}

	public ObjectPoolerScript BuildingMainPool
	{
		get { return buildingMainPool; }
	}

	public ObjectPoolerScript BuildingStoryPool
	{
		get { return buildingStoryPool; }
	}

	public ObjectPoolerScript BuildingRoofPool
	{
		get { return buildingRoofPool; }
	}

	public ObjectPoolerScript StreetLightPool
	{
		get { return streetLightPool; }
	}

	public ObjectPoolerScript SideWalkPool
	{
		get { return sideWalkPool; }
	}

	public ObjectPoolerScript FoodStandPool
	{
		get { return foodStandPool; }
	}

	public ObjectPoolerScript TreePool
	{
		get { return treePool; }
	}

	public ObjectPoolerScript BusStopPool
	{
		get { return busStopPool; }
	}

	public ObjectPoolerScript PlanterPool
	{
		get { return planterPool; }
	}

	public ObjectPoolerScript FencePool
	{
		get { return fencePool; }
	}

	public ObjectPoolerScript AudioSourcePool
	{
		get { return audioSourcePool; }
	}

	public ObjectPoolerScript HeartPool
	{
		get { return heartPool; }
	}

	private void Awake()
	{
		// Assigning in Awake makes the pools reachable from other components' Start or later calls
		// in the same scene.
		CurrentObjectPool = this;
	}
}
