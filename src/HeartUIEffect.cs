/*
 * Grows the object toward DestinationScale while fading its text, then destroys it once a second
 * has passed.
 */
using UnityEngine;

using TMPro;

public class HeartUIEffect : MonoBehaviour
{
	float timer;

	Vector3 localScale;
	public Vector3 DestinationScale;

	[SerializeField]
	TextMeshPro myTextMesh;

	Color currentColor;

	void Awake()
	{
		timer = 0;

		localScale = transform.localScale;

		currentColor = myTextMesh.color;
	}

	void Update()
	{
		timer += Time.deltaTime;

		transform.localScale = Vector3.Lerp(localScale, DestinationScale, timer);

		// Lerping from the already faded alpha compounds the fade, so it drops faster than the
		// linear scale change.
		currentColor.a = Mathf.Lerp(currentColor.a, 0, timer);

		myTextMesh.color = currentColor;

		if(timer>1)
		{
			Destroy(gameObject);
		}
	}
}
