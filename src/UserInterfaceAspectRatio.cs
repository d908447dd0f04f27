/*
 * Sets this camera's orthographic size once in Awake according to its aspect ratio. At 16:9
 * (1.78), size 3 gives a view about 10.7 units wide; at 4:3 (1.33), size 3.5 gives about 9.3.
 */
using UnityEngine;

public class UserInterfaceAspectRatio : MonoBehaviour
{
    private Camera myCamera;

	private void Awake ()
    {
        myCamera = GetComponent<Camera>();

        if (myCamera.aspect >= 1.59f)
        {
            myCamera.orthographicSize = 3f;
        }
        else
        {
            myCamera.orthographicSize = 3.5f;
        }
	}
}
