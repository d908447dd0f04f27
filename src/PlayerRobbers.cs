/*
 * A Player variant that spawns pooled hearts every 31.2 units of z from 15.6 and reacts when it
 * overlaps a police collider. On each physics step while driving normally, an overlap of bounds
 * flashes the renderers for 0.1 seconds, plays a sound, pushes the player 1.5 units forward and
 * raises OnPoliceHit.
 */
using UnityEngine;
using System.Collections;

public class PlayerRobbers : Player {

	public delegate void DefaultAction ();
	public static event DefaultAction OnPoliceHit;

	[SerializeField] Collider PoliceCollider;
	[SerializeField] Renderer[] myRenderers;
	[SerializeField] Material CrashFlash;
	[SerializeField] AudioClip HeartAudioClip;
	Material[] myMaterials;
	bool isFlashing;
	float distanceToHeart = 15.6f;
	float nextHeartDistance = 31.2f;

	protected override void Update () {
		base.Update ();
		if (transform.position.z >= distanceToHeart) {
			AudioManager.Instance.PlayAudioClip (HeartAudioClip, 1f, 0.6f);
			GameObject heartGO = ObjectPools.CurrentObjectPool.HeartPool.GetPooledObject ();
			if (heartGO != null) {
				heartGO.transform.position = transform.position + transform.up;
				heartGO.transform.rotation = Quaternion.Euler (0f, 90f, 0f);
				heartGO.SetActive (true);
			}
			distanceToHeart += nextHeartDistance;
		}
	}

	void FixedUpdate () {
		// No police hits count while invincible or out of energy.
		if (isOutOfEnergy || isInvincible) {
			return;
		}
		// isFlashing also acts as a cooldown: any further overlap during the 0.1-second flash is
		// ignored.
		if (mainBodyCollider.bounds.Intersects (PoliceCollider.bounds) && !isFlashing) {
			StartCoroutine (Flash ());
			AudioManager.Instance.PlayAudioClip (OnHitBoundaryAudioClip, 1f, 0.6f);
			position += transform.forward * 1.5f;
			if (OnPoliceHit != null) {
				OnPoliceHit ();
			}
			
		}
	}

	IEnumerator Flash () {
		isFlashing = true;
		// Each renderer's material is saved so each one gets its own material back.
		myMaterials = new Material[myRenderers.Length];
		for (int i = 0; i < myRenderers.Length; i++) {
			myMaterials [i] = myRenderers [i].material;
			myRenderers [i].material = CrashFlash;
		}
		yield return new WaitForSeconds (0.1f);

		for (int i = 0; i < myRenderers.Length; i++) {
			myRenderers [i].material = myMaterials [i];
		}
		isFlashing = false;
	}

}
