/*
 * On every crash event, spawns an EnergyPop effect at this object, rotated -90 degrees about x,
 * and parents it here so it follows this object.
 */
using UnityEngine;

public class PlayerRampageBashParticles : MonoBehaviour {
	
	[SerializeField] GameObject EnergyPop;

	void OnEnable () {
		CitizenMovement.OnCrash += InstantiateEnergyPop;
		Scooter.OnCrash += InstantiateEnergyPop;
		SidewalkAccessory.OnCrash += InstantiateEnergyPop;
	}
	
	void OnDisable () {
		CitizenMovement.OnCrash -= InstantiateEnergyPop;
		Scooter.OnCrash -= InstantiateEnergyPop;
		SidewalkAccessory.OnCrash -= InstantiateEnergyPop;
	}

	void InstantiateEnergyPop () {
		GameObject go = Instantiate (EnergyPop, transform.position, Quaternion.Euler ( -90f, 0f, 0f));
		go.transform.parent = transform;
	}
}
