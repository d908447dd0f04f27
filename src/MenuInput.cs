/*
 * On each primary click, casts a ray from the UI camera and sends ButtonPress to the first
 * collider hit.
 */
using UnityEngine;

public class MenuInput : MonoBehaviour
{
	[SerializeField]
	Camera UICamera;

	/// <summary>
	/// 32 has only bit 5 set, so the ray hits only layer 5 colliders within 20 units.
	/// </summary>
	LayerMask uiRaycastLayer = 32;
	
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = UICamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 20, uiRaycastLayer))
			{
				hit.transform.SendMessage("ButtonPress");
			}
		}
	}
}
