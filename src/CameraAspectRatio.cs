/*
 * On Awake, uses orthographic size 6 for aspect ratios of 1.59 or wider, else 7; a 16:9 screen
 * (1.78) gets 6.
 */
using UnityEngine;

public class CameraAspectRatio : MonoBehaviour
{
    //Private Variables
    private Camera myCamera;

    void Awake()
    {
        myCamera = GetComponent<Camera>();

        if (myCamera.aspect >= 1.59)
            myCamera.orthographicSize = 6;
        else
            myCamera.orthographicSize = 7;
    }
}
