/*
 * Lets the user fling this rigidbody like a slingshot. A press that hits the player layer starts a
 * drag and shows an indicator, and a release over the plane layer applies an impulse of ten times
 * the vector from the release point to the player. The touch and mouse paths share isDragonDraggin
 * and the indicator. Time also runs slower while the body moves slowly.
 */
using UnityEngine;

public class PlayerFling : MonoBehaviour {
	
	Rigidbody myRigidbody;
	GameObject player;
	LayerMask playerMask = 2048; //player
	LayerMask touchMask = 4096; //plane

	[SerializeField] GameObject ShotIndicator;
	GameObject currentShotIndicator;

	bool isDragonDraggin;
	Touch currentTouch;

	void Awake () {
		myRigidbody = GetComponent<Rigidbody> ();
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	void Start () {
	}

	/// <summary>
	/// timeScale is ten percent of the squared speed, clamped: 0.05 at rest, 0.4 at speed 2, and
	/// full speed from about 3.16 units per second.
	/// </summary>
	void Update () {
		TouchInput ();
		MouseInput ();

		//slow time to show velocity
		Time.timeScale = Mathf.Clamp ((myRigidbody.velocity.sqrMagnitude * 0.1f), 0.05f, 1f);
	}

	void TouchInput () {
		for (int i = 0; i < Input.touches.Length; i++) {
			// The dragging finger is found again by fingerId each frame, so its latest phase and
			// position are used.
			if (isDragonDraggin && Input.touches [i].fingerId == currentTouch.fingerId) {
				currentTouch = Input.touches [i];
			}
			if (Input.touches [i].phase == TouchPhase.Began) {
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay (Input.touches [i].position);
				if (Physics.Raycast (ray, out hit, 200f, playerMask)) {
					InitiateShotIndicator ();
					currentTouch = Input.touches[i];
				}
			}
		}

		// On release the indicator is removed and the drag ends even if the ray misses the plane;
		// in that case no force is applied.
		if (isDragonDraggin && currentTouch.phase == TouchPhase.Ended) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (currentTouch.position);
			if (Physics.Raycast (ray, out hit, 200f, touchMask, QueryTriggerInteraction.Collide)) {
				Vector3 aimPoint = hit.point;

				Vector3 force = player.transform.position - aimPoint;

				myRigidbody.AddForce (force*10f, ForceMode.Impulse);
			}

			Destroy (currentShotIndicator);
			isDragonDraggin = false;
		}
	}

	void MouseInput () {
		if (Input.GetMouseButtonDown (0)) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 200f, playerMask)) {
				InitiateShotIndicator ();
			}
		}
		// Only a release after a drag has started counts.
		if (Input.GetMouseButtonUp (0) && isDragonDraggin) {
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 200f, touchMask, QueryTriggerInteraction.Collide)) {
				Vector3 aimPoint = hit.point;
				
				Vector3 force = player.transform.position - aimPoint;
				
				myRigidbody.AddForce (force*10f, ForceMode.Impulse);
			}

			Destroy (currentShotIndicator);
			isDragonDraggin = false;
		}
	}

	void InitiateShotIndicator () {
		// A press that comes while a drag is under way (a touch also raises a click) keeps its indicator.
		if (isDragonDraggin) {
			return;
		}
		isDragonDraggin = true;
		currentShotIndicator = Instantiate (ShotIndicator);
		currentShotIndicator.transform.parent = transform;
	}
}
