/*
 * Blocks the inherited CrazyCyclist steering until 1.2 seconds after StartGame's transition-in
 * event; before then KeyboardInput and TouchInput do nothing.
 */
using UnityEngine;
using System.Collections;

public class ParanoidPatient : CrazyCyclist {

	bool isControlEnabled;

	protected override void OnEnable ()
	{
		base.OnEnable ();
		StartGame.OnTransitionIn += EnableControls;
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		StartGame.OnTransitionIn -= EnableControls;
	}

	void EnableControls(){
		StartCoroutine (EnableControlRoutine ());
	}

	/// <summary>
	/// Each transition-in starts its own delay, and nothing clears the flag again.
	/// </summary>
	IEnumerator EnableControlRoutine(){
		yield return new WaitForSeconds (1.2f);
		isControlEnabled = true;
	}

	protected override void KeyboardInput ()
	{
		if (isControlEnabled) {
			base.KeyboardInput ();
		}
	}

	protected override void TouchInput ()
	{
		if (isControlEnabled) {
			base.TouchInput ();
		}
	}

}
