/*
 * Text that slides from its start position to x = 0, holds, slides out to x = -25 and destroys
 * itself four seconds after Start; energy or crash depletion destroys it at once.
 */
using UnityEngine;
using System.Collections;

using TMPro;

public class ScreenText : MonoBehaviour 
{
	const float transitionSpeed = 10;

	TextMeshPro textMesh;

	Vector3 localPosition;
	Vector3 destinationPosition;

	void Awake()
	{
		textMesh = GetComponent<TextMeshPro>();
	}

	void OnEnable()
	{
		EnergyBar.OnCrashDepleted += RemoveFromScreen;
		EnergyBar.OnEnergyDepleted += RemoveFromScreen;
	}
	
	void OnDisable()
	{
		EnergyBar.OnCrashDepleted -= RemoveFromScreen;
		EnergyBar.OnEnergyDepleted -= RemoveFromScreen;
	}

	void RemoveFromScreen()
	{
		Destroy (gameObject);
	}
	
	void Start () 
	{
		localPosition = transform.localPosition;
		destinationPosition = localPosition;
		destinationPosition.x = 0;

		transform.localPosition = localPosition;

		StartCoroutine(SlideInAndOut());
	}

	public void SetText(string text)
	{
		textMesh.text = text;
	}

	IEnumerator TransitionToDestination()
	{
		// Each frame moves ten times the remaining gap per second, so it eases in; at 60 fps that
		// is a sixth of the gap per frame.
		Vector3 direction = (destinationPosition - localPosition);

		// Stops once within 0.1 units (squared 0.01) and snaps to the target.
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

	IEnumerator SlideInAndOut()
	{
		StartCoroutine(TransitionToDestination());

		yield return new WaitForSeconds(2);

		destinationPosition.x = -25;

		StartCoroutine(TransitionToDestination());
		
		yield return new WaitForSeconds(2);
		
		Destroy(gameObject);
	}

}
