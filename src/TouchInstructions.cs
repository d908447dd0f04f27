/*
 * Loops a touch hint: neutral for 0.25 s, the left material tilted 15 degrees for 0.5 s, neutral
 * again, then the right material at -15 degrees, a 1.5 s cycle.
 */
using UnityEngine;
using System.Collections;

public class TouchInstructions : MonoBehaviour 
{
	[SerializeField]
	Material TouchInstructionsNeutral;
	[SerializeField]
	Material TouchInstructionsLeft;
	[SerializeField]
	Material TouchInstructionRight;
	Renderer myRenderer;

	Vector3 localEulerAngles;

	void Start () 
	{
		myRenderer = GetComponent<Renderer>();	
	
		// Keeps the starting x and z angles; only y is rewritten in the loop.
		localEulerAngles = transform.localEulerAngles;

		StartCoroutine(AnimateTouchInstructions());
	}
	
	IEnumerator AnimateTouchInstructions()
	{
		// The loop has no exit; it ends when the object is disabled or destroyed.
		while(true)
		{
			myRenderer.material = TouchInstructionsNeutral;

			localEulerAngles.y = 0;

			transform.localEulerAngles = localEulerAngles;

			yield return new WaitForSeconds(0.25f);

			myRenderer.material = TouchInstructionsLeft;

			localEulerAngles.y = 15;
			
			transform.localEulerAngles = localEulerAngles;

			yield return new WaitForSeconds(0.5f);

			myRenderer.material = TouchInstructionsNeutral;

			localEulerAngles.y = 0;
			
			transform.localEulerAngles = localEulerAngles;

			yield return new WaitForSeconds(0.25f);

			myRenderer.material = TouchInstructionRight;

			localEulerAngles.y = -15;
			
			transform.localEulerAngles = localEulerAngles;

			yield return new WaitForSeconds(0.5f);
		}
	}

}
