/*
 * Spawns a particle prefab as a child of this object whenever any of four crash events fires,
 * unless EnergyBar events have switched spawning off. The isActive flag is set by OnInvincible and
 * OnAnotherLife and cleared by OffInvincible and OnEnergyDepleted.
 */
using UnityEngine;

public class OnCrashParticleEmitter : MonoBehaviour {

	[SerializeField] GameObject Particles;
	/// <summary>
	/// True means spawning is suppressed; it starts false, so crashes spawn particles until one of
	/// the enabling events arrives.
	/// </summary>
	bool isActive;

	void OnEnable () {
		CitizenMovement.OnCrash += InstantiateParticles;
		SidewalkAccessory.OnCrash += InstantiateParticles;
		Scooter.OnCrash += InstantiateParticles;
		Player.OnBoundaryCrash += InstantiateParticles;
		EnergyBar.OnInvincible += Enable;
		EnergyBar.OffInvincible += Disable;
		EnergyBar.OnAnotherLife += Enable;
		EnergyBar.OnEnergyDepleted += Disable;
	}

	void OnDisable () {
		CitizenMovement.OnCrash -= InstantiateParticles;
		SidewalkAccessory.OnCrash -= InstantiateParticles;
		Scooter.OnCrash -= InstantiateParticles;
		Player.OnBoundaryCrash -= InstantiateParticles;
		EnergyBar.OnInvincible -= Enable;
		EnergyBar.OffInvincible -= Disable;
		EnergyBar.OnAnotherLife -= Enable;
		EnergyBar.OnEnergyDepleted -= Disable;
	}

	void InstantiateParticles(){
		if (!isActive) {
			GameObject particlesGO = Instantiate (Particles, transform.position, transform.rotation);
			particlesGO.transform.parent = transform;
		}
	}

	void Enable(){
		isActive = true;
	}

	void Disable(){
		isActive = false;
	}
}
