/*
 * Applies a slow sinusoidal sway to this object's rotation once Player.OnStartGame fires, around
 * the angles captured in Start; x moves between 0 and +10 degrees and y moves ±40 degrees. Nothing
 * in this class turns the sway off.
 */
using UnityEngine;

public class CameraRotateGameplay : MonoBehaviour
{
    private bool isRotationActive;

    private Vector3 localRotation;
    /// <summary>
    /// Starting at PI gives cos = -1, so the first x offset is 0 and the sway begins from the
    /// captured angle.
    /// </summary>
    private float xTimer = Mathf.PI;
    private float yTimer;
    private float xRotation;
    private float yRotation;

    private void OnEnable()
    {
        Player.OnStartGame += EnableRotation;
    }

    private void OnDisable()
    {
        Player.OnStartGame -= EnableRotation;
    }

    private void EnableRotation()
    {
        isRotationActive = true;
    }

    private void Start()
    {
        localRotation = transform.localEulerAngles;
        xRotation = localRotation.x;
        yRotation = localRotation.y;
    }

    private void Update()
    {
        if (isRotationActive)
        {
            xTimer += Time.smoothDeltaTime * 0.2f;
            yTimer += Time.smoothDeltaTime * 0.1f;

            localRotation.x = xRotation + Mathf.Cos(xTimer) * 5f + 5f;
            localRotation.y = yRotation + Mathf.Sin(yTimer) * 40f;

            transform.localEulerAngles = localRotation;
        }
    }
}
