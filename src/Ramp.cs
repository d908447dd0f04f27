/*
 * Deactivates this object once the main camera is more than 20 units past it in z.
 */
using UnityEngine;

public class Ramp : MonoBehaviour {

	const float screenDistance = 20f;

	void Update () {
		if (Camera.main.transform.position.z > transform.position.z + screenDistance) {
			gameObject.SetActive (false);
		}
	}
}
