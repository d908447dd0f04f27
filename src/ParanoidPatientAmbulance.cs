/*
 * On StartGame's transition-in, moves this object backward along its facing at 6 units per second,
 * one step per frame, until its z reaches -9; if z is already at least -9 it does not move.
 */
using UnityEngine;
using System.Collections;

public class ParanoidPatientAmbulance : MonoBehaviour {

	void OnEnable(){
		StartGame.OnTransitionIn += TransitionIn;
	}

	void OnDisable(){
		StartGame.OnTransitionIn -= TransitionIn;
	}

	void TransitionIn(){
		StartCoroutine (TransitionInRoutine ());
	}

	IEnumerator TransitionInRoutine(){
		while (transform.position.z < -9f) {
			transform.position += -transform.forward * Time.deltaTime * 6f;
			yield return null;
		}
	}
}
