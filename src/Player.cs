/*
 * Drives the player forward along a lane, steers it from keyboard or touch, and publishes its
 * progress as static events. Events from StartGame, DestinationBox, EnergyBar and the crash
 * sources drive a cycle: start driving, leave invincibility past z = 0, stop and glide to a
 * delivery point, resume through FinishDelivery, and on energy loss either coast to a stop or fall
 * apart as a ragdoll. Movement builds up in the position and rotation fields, which are then
 * written to the transform, so code that moves the player must change these fields and not the
 * transform alone.
 */
using UnityEngine;
using System.Collections;

public class Player : MonoBehaviour {

	public delegate void DefaultAction ();
	public static event DefaultAction OnStartGame;
	public static event DefaultAction OnTransitionToDestination;
	public static event DefaultAction OnFinishedDelivery;
	public static event DefaultAction OnBoundaryCrash;
	public static event DefaultAction OnWreckPlayer;
	public delegate void DeliverGoodAction (Vector3 position);
	public static event DeliverGoodAction OnDeliveredGood;

	[SerializeField] float TurningSpeed = 30f;
	[SerializeField] protected float DrivingSpeed = 10f;
	const float transitionSpeed = 3.25f;

	protected Rigidbody myRigidbody;
	protected Collider[] myColliders;
	[SerializeField] protected Collider mainBodyCollider;
	protected Animator myAnimator;
	protected Vector3 position;
	protected Vector3 rotation;
	protected Vector3 raycastOffset;
	[SerializeField] protected LayerMask GroundLayerMask;

	/// <summary>
	/// Starts true and is set again on each transition-in; Update clears it once the player crosses
	/// z = 0.
	/// </summary>
	protected bool isInvincible = true;
	protected bool isOutOfEnergy;
	protected bool isWrecked;
	protected bool isDriving;
	protected float minTurnAngle = -150f;
	protected float maxTurnAngle = 150f;

	[SerializeField] protected AudioClip OnHitBoundaryAudioClip;

	protected virtual void OnEnable(){
		DestinationBox.OnDestinationReached += TransitionToCenter;
		EnergyBar.OnCrashDepleted += WreckPlayer;
		EnergyBar.OnEnergyDepleted += EnergyDepleted;
		EnergyBar.OnAnotherLife += AnotherLife;
		StartGame.OnTransitionIn += StartGameAction;
		CitizenMovement.OnCrash += WreckPlayerDead;
		SidewalkAccessory.OnCrash += WreckPlayerDead;
		Scooter.OnCrash += WreckPlayerDead;
	}

	protected virtual void OnDisable(){
		DestinationBox.OnDestinationReached -= TransitionToCenter;
		EnergyBar.OnCrashDepleted -= WreckPlayer;
		EnergyBar.OnEnergyDepleted -= EnergyDepleted;
		EnergyBar.OnAnotherLife -= AnotherLife;
		StartGame.OnTransitionIn -= StartGameAction;
		CitizenMovement.OnCrash -= WreckPlayerDead;
		SidewalkAccessory.OnCrash -= WreckPlayerDead;
		Scooter.OnCrash -= WreckPlayerDead;
	}

	protected virtual void Awake(){
		myRigidbody = GetComponent<Rigidbody> ();
		myColliders = GetComponents<Collider> ();
		myAnimator = GetComponent<Animator> ();
		position = transform.position;
		raycastOffset = new Vector3(0f,.3f,0f);
	}

	void StartGameAction () {
		// Turns every collider on this object into a solid collider before driving begins.
		for (int i = 0; i < myColliders.Length; i++) {
			myColliders [i].isTrigger = false;
		}
		isDriving = true;
		isInvincible = true;
	}
	
	protected virtual void Update () {
		// While out of energy the SlowDown coroutine or the ragdoll moves the player, so Update
		// writes nothing.
		if (isOutOfEnergy) {
			return;
		}
		CheckGround ();
		if (isDriving) {
			position += transform.forward * DrivingSpeed * Time.deltaTime;

			// Fires OnStartGame once per start: the flag is cleared here and set again only by
			// StartGameAction.
			if (isInvincible && position.z > 0f) {
				isInvincible = false;
				if (OnStartGame != null) {
					OnStartGame ();
				}
			}

			KeyboardInput ();
			TouchInput ();
		}
		// Written even when not driving, so the ground height from CheckGround still applies.
		transform.position = position;
	}

	void TransitionToCenter (Vector3 transitionPosition) {
		isDriving = false;
		StartCoroutine (TransitionToCenterRoutine (transitionPosition));
	}

	IEnumerator TransitionToCenterRoutine (Vector3 transitionPosition){
		// Each frame moves a fixed share of the remaining gap, 3.25 times deltaTime, about 5.4% at
		// 60 fps, so the approach slows near the target; the loop ends once the squared distance
		// is down to 0.02, about 0.14 units, and then snaps exactly.
		Vector3 direction = transitionPosition - position;
		while (direction.sqrMagnitude > 0.02f) {
			position += direction * Time.deltaTime * transitionSpeed;
			// The heading eases back toward straight ahead in the same way.
			rotation.y += (0f - rotation.y) * Time.deltaTime * transitionSpeed;
			direction = transitionPosition - position;
			transform.position = position;
			transform.eulerAngles = rotation;
			yield return null;
		}
		position = transitionPosition;
		transform.position = position;

		if (OnTransitionToDestination != null) {
			OnTransitionToDestination ();
		}
		// A target with negative x counts as a left-side delivery.
		OnTransitionToDestinationFinished (transitionPosition.x < 0);
	}

	protected virtual void OnTransitionToDestinationFinished (bool isLeft) {
		if (isLeft) {
			myAnimator.SetTrigger ("DeliverGoodsLeft");
		} else {
			myAnimator.SetTrigger ("DeliverGoodsRight");
		}
	}

	/// <summary>
	/// Resumes driving and announces the end of the delivery.
	/// </summary>
	void FinishDelivery(){
		isDriving = true;
		if (OnFinishedDelivery != null) {
			OnFinishedDelivery ();
		}
	}

	protected virtual void DeliveredGood(){
		if (OnDeliveredGood != null) {
			OnDeliveredGood (transform.position);
		}
	}

	protected virtual void CheckGround(){
		RaycastHit hit;

		// The ray starts 0.3 above the current transform and reaches 0.6 down, so it finds ground
		// from 0.3 above to 0.3 below it; a miss, or only trigger hits, puts the player at height
		// 0.
		if (Physics.Raycast (transform.position + raycastOffset, Vector3.down, out hit, 0.6f, GroundLayerMask, QueryTriggerInteraction.Ignore)) {
			position.y = hit.point.y;
		} else {
			position.y = 0f;
		}
		CheckBoundary ();
	}

	protected virtual void CheckBoundary () {
		if (isOutOfEnergy) {
			return;
		}
		// The lane edge is 5.4 minus half the body width on either side; crossing it straightens
		// the player and puts it back 0.1 inside. Example: with extents.x 0.5 it triggers above x
		// = 4.9 and snaps to 4.8, so the next frame does not trigger again unless the player
		// steers out once more.
		if (position.x > 5.4f - mainBodyCollider.bounds.extents.x) {
			rotation.y = 0f;
			position.x = 5.3f - mainBodyCollider.bounds.extents.x;
			AudioManager.Instance.PlayAudioClip (OnHitBoundaryAudioClip, 1f, 0.6f);
			if (OnBoundaryCrash != null) {
				OnBoundaryCrash ();
			}
		} else if (position.x < -5.4f + mainBodyCollider.bounds.extents.x) {
			rotation.y = 0f;
			position.x = -5.3f + mainBodyCollider.bounds.extents.x;
			AudioManager.Instance.PlayAudioClip (OnHitBoundaryAudioClip, 1f, 0.6f);
			if (OnBoundaryCrash != null) {
				OnBoundaryCrash ();
			}
		}
	}

	protected virtual void KeyboardInput () {
		if (Input.GetKey (KeyCode.A) || Input.GetKey (KeyCode.LeftArrow)) {
			// Turning back toward straight ahead is twice as fast: with TurningSpeed 30 and
			// deltaTime 0.02, a left press moves a right-turned heading by 1.2 degrees but a
			// straight or left one by 0.6.
			if (rotation.y > 0f) {
				rotation.y -= TurningSpeed * Time.deltaTime * 2f;
			} else {
				rotation.y -= TurningSpeed * Time.deltaTime;
			}
		}
		if (Input.GetKey (KeyCode.D) || Input.GetKey (KeyCode.RightArrow)) {
			if (rotation.y < 0f) {
				rotation.y += TurningSpeed * Time.deltaTime * 2f;
			} else {
				rotation.y += TurningSpeed * Time.deltaTime;
			}
		}
		rotation.y = Mathf.Clamp (rotation.y, minTurnAngle, maxTurnAngle);
		transform.eulerAngles = rotation;
	}

	protected virtual void TouchInput (){
		// Every touch counts, so one finger on each half turns both ways in the same frame; a
		// touch exactly on the midline does nothing.
		for (int i = 0; i < Input.touches.Length; i++) {
			if (Input.touches[i].position.x < (Screen.width / 2f)) {
				if (rotation.y > 0f) {
					rotation.y -= TurningSpeed * Time.deltaTime * 2f;
				} else {
					rotation.y -= TurningSpeed * Time.deltaTime;
				}
			}

			if (Input.touches[i].position.x > (Screen.width / 2f)) {
				if (rotation.y < 0f) {
					rotation.y += TurningSpeed * Time.deltaTime * 2f;
				} else {
					rotation.y += TurningSpeed * Time.deltaTime;
				}
			}
			rotation.y = Mathf.Clamp (rotation.y, minTurnAngle, maxTurnAngle);
			transform.eulerAngles = rotation;
		}
	}

	protected virtual void WreckPlayer(){
		isOutOfEnergy = true;
		isWrecked = true;
		if (OnWreckPlayer != null) {
			OnWreckPlayer ();
		}
		if (myAnimator != null) {
			// Removing the Animator leaves the child rigidbodies free to act as a ragdoll.
			Destroy (myAnimator);
		}

		Collider[] noTriggers = transform.GetComponentsInChildren<Collider> ();
		for (int i = 0; i < noTriggers.Length; i++) {
			noTriggers [i].isTrigger = false;
		}

		Rigidbody[] ragdolls = transform.GetComponentsInChildren<Rigidbody> ();
		for (int i = 0; i < ragdolls.Length; i++) {
			ragdolls [i].isKinematic = false;
			// The impulse comes from a point 2 units behind the player, with radius 5 and upward
			// lift 2.
			ragdolls [i].AddExplosionForce (8f, transform.position - transform.forward * 2f, 5f, 2f, ForceMode.Impulse);
		}
	}

	protected virtual void WreckPlayerDead(){
		// A crash wrecks the player only when it is already out of energy; isWrecked keeps a
		// second crash from wrecking it again.
		if (isOutOfEnergy && !isWrecked) {
			WreckPlayer ();
		}
	}

	protected virtual void EnergyDepleted(){
		isOutOfEnergy = true;
		StartCoroutine (SlowDown ());
	}

	IEnumerator SlowDown () {
		// Works on a local copy, so DrivingSpeed keeps its value; the speed drops by 10 per
		// second, so a coast from 10 lasts about one second.
		float drivingSpeed = DrivingSpeed;
		while (drivingSpeed > 0f) {
			// Called here because Update returns early while out of energy.
			CheckGround ();
			position += transform.forward * drivingSpeed * Time.deltaTime;
			transform.position = position;
			drivingSpeed -= Time.deltaTime * 10f;
			yield return null;
		}
	}

	void AnotherLife () {
		isOutOfEnergy = false;
		// Also stops any transition or slowdown coroutine still running on this component.
		StopAllCoroutines ();
	}
}
