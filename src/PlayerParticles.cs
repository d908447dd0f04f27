/*
 * Stops this particle system while the player glides to a destination or runs out of energy, and
 * plays it again after a delivery or an extra life.
 */
using UnityEngine;

public class PlayerParticles : MonoBehaviour {

	ParticleSystem myParticleSystem;

	void OnEnable () {
		Player.OnTransitionToDestination += DisableParticles;
		Player.OnFinishedDelivery += EnableParticles;
		EnergyBar.OnCrashDepleted += DisableParticles;
		EnergyBar.OnEnergyDepleted += DisableParticles;
		EnergyBar.OnAnotherLife += EnableParticles;
	}

	void OnDisable () {
		Player.OnTransitionToDestination -= DisableParticles;
		Player.OnFinishedDelivery -= EnableParticles;
		EnergyBar.OnCrashDepleted -= DisableParticles;
		EnergyBar.OnEnergyDepleted -= DisableParticles;
		EnergyBar.OnAnotherLife -= EnableParticles;
	}

	void Start () {
		// The system is looked up in Start, so the handlers rely on no event firing before then.
		myParticleSystem = GetComponent<ParticleSystem> ();
	}

	void DisableParticles () {
		myParticleSystem.Stop ();
	}

	void EnableParticles () {
		myParticleSystem.Play ();
	}
}
