/*
 * Gives a pressed button a brief squash by shrinking its x and y scale along a half sine wave,
 * then restores the scale recorded at Start.
 */
using UnityEngine;
using System.Collections;

public class GameOverButton : MonoBehaviour
{
	Vector3 defaultScale;
	
	void Start()
	{
		defaultScale = transform.localScale;
	}
	
	public void ButtonPress()
	{
		transform.localScale = defaultScale;

		StartCoroutine(ButtonPressRoutine());
	}
	
	IEnumerator ButtonPressRoutine()
	{
		float timer = 0;
		Vector3 newScale = transform.localScale;
		
		// At 16 per second the timer reaches pi in about 0.2 s; the dip is deepest, 0.4, halfway
		// through.
		while(timer < Mathf.PI)
		{
			yield return null;
			
			timer += Time.deltaTime * 16;
			
			newScale.x = defaultScale.x - Mathf.Sin(timer) * 0.4f;
			newScale.y = defaultScale.y - Mathf.Sin(timer) * 0.4f;
			
			transform.localScale = newScale;
		}
		
		newScale.x = defaultScale.x;
		newScale.y = defaultScale.y;
		
		transform.localScale = newScale;
	}
}
