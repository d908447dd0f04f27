/*
 * Copies the parent renderer's material color onto this renderer on every enable; the object needs
 * a parent with a Renderer.
 */
using UnityEngine;

public class GrabColorOfParent : MonoBehaviour
{
	private Renderer myRenderer;
	private Renderer myParentRenderer;

    private void Awake()
    {
		myRenderer = GetComponent<Renderer>();

        if (transform.parent == null)
        {
            // Logs this object's name when it has no parent.
            print(gameObject.name);
        }
		myParentRenderer = transform.parent.GetComponent<Renderer>();
    }

    private void OnEnable()
    {
        // Accessing material gives each renderer its own material instance, so changing it here
        // affects only this object.
        myRenderer.material.color = myParentRenderer.material.color;
    }
}
