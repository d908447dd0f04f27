/*
 * Clamps the rotation of the AutoCam on the same object whenever the player wrecks, listening only
 * while this component is enabled.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

public class AutoCamClamp : MonoBehaviour
{
    private AutoCam myAutoCam;

    void Awake()
    {
        myAutoCam = GetComponent<AutoCam>();
    }

    void OnEnable()
    {
        Player.OnWreckPlayer += ClampRotation;
    }

    void OnDisable()
    {
        Player.OnWreckPlayer -= ClampRotation;
    }

    void ClampRotation()
    {
        myAutoCam.ClampRotation();
    }
}
