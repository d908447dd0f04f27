/*
 * Copies the material color from the renderer three parents up onto this renderer on every enable.
 */
using UnityEngine;

public class ShirtArm : MonoBehaviour
{
    private Renderer myRenderer;
    private Renderer myParentRenderer;

    private void Awake()
    {
        myRenderer = GetComponent<Renderer>();
        // Needs a hierarchy at least three levels deep above this object, with a Renderer on the
        // top level.
        myParentRenderer = transform.parent.parent.parent.GetComponent<Renderer>();
    }
	
	private void OnEnable()
    {
        myRenderer.material.color = myParentRenderer.material.color;
	}
}
