/*
 * Base for sliding panels: TransitionIn and TransitionOut start a coroutine that eases the local
 * position toward a serialized target, cancelling any slide already running.
 */
using UnityEngine;
using System.Collections;

public class SmoothTransition : MonoBehaviour 
{
	const float transitionSpeed = 10;

	[SerializeField]
	protected Vector3 TransitionInDestination;
	[SerializeField]
	protected Vector3 TransitionOutDestination;

	protected void TransitionIn()
	{
		TransitionToDestination(TransitionInDestination);
	}

	protected void TransitionOut()
	{
		TransitionToDestination(TransitionOutDestination);
	}

	protected void TransitionToDestination(Vector3 destination)
	{
		// Stops every coroutine on this component, including any a subclass started, so the new
		// target replaces the old one.
		StopAllCoroutines();

		StartCoroutine(TransitionToDestinationRoutine(destination));		
	}
	
	IEnumerator TransitionToDestinationRoutine(Vector3 destination)
	{
		Vector3 localPosition = transform.localPosition;
		
		Vector3 destinationPosition = destination;
		
		Vector3 direction = (destinationPosition - localPosition);

		// The gap shrinks by ten times itself per second; the loop ends within 0.1 units and snaps
		// to the target.
		while(direction.sqrMagnitude>0.01f)
		{
			localPosition += direction * transitionSpeed * Time.deltaTime;
			
			transform.localPosition = localPosition;
			
			direction = (destinationPosition - localPosition);

			yield return null;
		}
		
		localPosition = destinationPosition;
		
		transform.localPosition = localPosition;
	}
}
