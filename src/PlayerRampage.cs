/*
 * A Player variant where crashes never wreck the player; each crash instead raises its speed up to
 * MaxSpeed and raises the energy bar's decay rate. Boundary hits raise OnBoundaryHit instead of
 * OnBoundaryCrash. While energy lasts it also spawns a pooled heart every 31.2 units of z, first
 * at 15.6. When energy runs out, speed goes back to 10, hearts stop, and the inherited coast to a
 * stop runs.
 */
using UnityEngine;

public class PlayerRampage : Player {

	[SerializeField] float SpeedIncrease;
	[SerializeField] float MaxSpeed;
	[SerializeField] float DecayIncrease;
	[SerializeField] protected EnergyBar myEnergyBar;
	[SerializeField] AudioClip HeartAudioClip;

	public static event DefaultAction OnBoundaryHit;

	protected bool isStandStill;
	protected float decayRate;
	float distanceToHeart = 15.6f;
	float nextHeartDistance = 31.2f;

	protected override void Awake () {
		base.Awake ();
		isStandStill = false;
		// Starts from the bar's own rate so each crash adds to it.
		decayRate = myEnergyBar.DecayRate;
	}

	protected override void OnEnable () {
		base.OnEnable ();
		EnergyBar.OnEnergyDepleted += StandStill;
		CitizenMovement.OnCrash += OnCrashAttack;
		Scooter.OnCrash += OnCrashAttack;
		SidewalkAccessory.OnCrash += OnCrashAttack;
	}

	protected override void OnDisable () {
		base.OnDisable ();
		EnergyBar.OnEnergyDepleted -= StandStill;
		CitizenMovement.OnCrash -= OnCrashAttack;
		Scooter.OnCrash -= OnCrashAttack;
		SidewalkAccessory.OnCrash -= OnCrashAttack;
	}

	protected virtual void StandStill () {
		isStandStill = true;
	}

	protected virtual void OnCrashAttack () {
		// Example: speed 10, SpeedIncrease 2 and MaxSpeed 14 give 12, then 14, then 14 again.
		DrivingSpeed += SpeedIncrease;
		if (DrivingSpeed > MaxSpeed) {
			DrivingSpeed = MaxSpeed;
		}

		decayRate += DecayIncrease;
		// The decay rate is capped at 0.4.
		if (decayRate > 0.4f) {
			decayRate = 0.4f;
		}
		myEnergyBar.SetDecayRate (decayRate);
	}

	/// <summary>
	/// Left empty so crashes never start the ragdoll, even when out of energy.
	/// </summary>
	protected override void WreckPlayerDead () {
	}

	protected override void Update () {
		base.Update ();
		if (isStandStill) {
			return;
		}
		// Checked once per frame, so at most one heart spawns per frame; the next target moves on
		// even when the pool has no free heart.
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

	protected override void CheckBoundary () {
		// Unlike the base version, this also runs while out of energy.
		if (position.x > 5.4f - mainBodyCollider.bounds.extents.x) {
			rotation.y = 0f;
			position.x = 5.3f - mainBodyCollider.bounds.extents.x;
			AudioManager.Instance.PlayAudioClip (OnHitBoundaryAudioClip, 1f, 0.6f);
			if (OnBoundaryHit != null) {
				OnBoundaryHit ();
			}
		} else if (position.x < -5.4f + mainBodyCollider.bounds.extents.x) {
			rotation.y = 0f;
			position.x = -5.3f + mainBodyCollider.bounds.extents.x;
			AudioManager.Instance.PlayAudioClip (OnHitBoundaryAudioClip, 1f, 0.6f);
			if (OnBoundaryHit != null) {
				OnBoundaryHit ();
			}
		}
	}

	protected override void EnergyDepleted () {
		// Clears any speed gained from crashes so the coast starts from 10.
		DrivingSpeed = 10f;
		base.EnergyDepleted ();
	}
}
