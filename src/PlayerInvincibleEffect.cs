/*
 * Switches this renderer to an invincible material on transition-in and after each finished
 * delivery, and back to its own material when the game starts or EnergyBar's OffInvincible fires.
 */
using UnityEngine;

public class PlayerInvincibleEffect : MonoBehaviour {

	[SerializeField] Material InvincibleMaterial;
	Renderer myRenderer;
	Material myMaterial;

	void OnEnable () {
		StartGame.OnTransitionIn += EnableInvincibleMaterial;
		Player.OnStartGame += DisableInvincibleMaterial;
		Player.OnFinishedDelivery += EnableInvincibleMaterial;
		EnergyBar.OffInvincible += DisableInvincibleMaterial;
	}

	void OnDisable () {
		StartGame.OnTransitionIn -= EnableInvincibleMaterial;
		Player.OnStartGame -= DisableInvincibleMaterial;
		Player.OnFinishedDelivery -= EnableInvincibleMaterial;
		EnergyBar.OffInvincible -= DisableInvincibleMaterial;
	}

	void Awake () {
		myRenderer = GetComponent<Renderer> ();
		// Keeps the renderer's own material from Awake so it can be put back.
		myMaterial = myRenderer.material;
	}

	void EnableInvincibleMaterial () {
		myRenderer.material = InvincibleMaterial;
	}

	void DisableInvincibleMaterial () {
		myRenderer.material = myMaterial;
	}

}
