/*
 * Drives camera feedback from game events: OnEnable wires crash, delivery, start and energy events
 * to handlers that only record a shake or zoom request, and Update applies those requests each
 * frame. A shake slows Time.timeScale to 0.15 and adds a random rotation offset that fades to zero
 * over unscaled time, then restores the time scale. A zoom eases the orthographic size toward a
 * target and changes state once it gets within 0.1. The Grayscale image effect is turned on at
 * game over and off at game start or on an extra life. Awake caches the camera and grayscale
 * components that every handler uses.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class CameraEffects : MonoBehaviour
{
    /// <summary>
    /// Easing rate for zooming: each frame closes 3 * smoothDeltaTime of the remaining gap, which
    /// is about 5% of the gap per frame at 60 fps.
    /// </summary>
    private const float cameraZoomSlideSpeed = 3f;

    private CameraZoomState cameraState;

    private Camera myCamera;
    private float currentOrthoSize;
    private float destinationOrthoSize;
    /// <summary>
    /// Orthographic size captured in Awake; ActivateZoomOut always returns to this value.
    /// </summary>
    private float originalOrthoSize;

    private bool shaking;
    private float shakeMagnitude;
    private float shakeDuration;
    private float shakeTimer;
    private Vector3 shakeOffset;
    /// <summary>
    /// Baseline rotation that each shake offset is added to. It is restored every frame so that
    /// offsets never accumulate.
    /// </summary>
    private Vector3 originalAngle;

    private Grayscale myGrayscale;

    /// <summary>
    /// Zoom holds the size after a zoom-in arrives, and None is entered after a zoom-out arrives;
    /// UpdateCameraZoom does nothing in either state.
    /// </summary>
    private enum CameraZoomState { None, ZoomIn, Zoom, ZoomOut }

    private void OnEnable()
    {
        CitizenMovement.OnCrash += ShakeCitizen;
        Scooter.OnCrash += ShakeScooter;
        SidewalkAccessory.OnCrash += ShakeSidewalkAccessory;

        DestinationBox.OnDestinationReached += ZoomIn;
        Player.OnFinishedDelivery += ZoomOut;
        Player.OnBoundaryCrash += ShakeBoundary;

        StartGame.OnTransitionIn += StartGameAction;

        EnergyBar.OnCrashDepleted += GameOver;
        EnergyBar.OnEnergyDepleted += GameOver;
        EnergyBar.OnAnotherLife += AnotherLife;
    }

    /// <summary>
    /// Removes every subscription made in OnEnable, so the static events drop their references to
    /// this component while it is disabled.
    /// </summary>
    private void OnDisable()
    {
        CitizenMovement.OnCrash -= ShakeCitizen;
        Scooter.OnCrash -= ShakeScooter;
        SidewalkAccessory.OnCrash -= ShakeSidewalkAccessory;

        DestinationBox.OnDestinationReached -= ZoomIn;
        Player.OnFinishedDelivery -= ZoomOut;
        Player.OnBoundaryCrash -= ShakeBoundary;

        StartGame.OnTransitionIn -= StartGameAction;

        EnergyBar.OnCrashDepleted -= GameOver;
        EnergyBar.OnEnergyDepleted -= GameOver;
        EnergyBar.OnAnotherLife -= AnotherLife;
    }

    /// <summary>
    /// The reached position is ignored; the target size is always 3.
    /// </summary>
    private void ZoomIn(Vector3 zoomPosition)
    {
        ActivateZoomIn(3f);
    }

    private void StartGameAction()
    {
        myGrayscale.enabled = false;

        Shake(1f, 0.3f);
    }

    private void GameOver()
    {
        // Grayscale is enabled one frame later by the coroutine, while the zoom starts in this
        // call.
        StartCoroutine(EnableGrayscale());

        ActivateZoomIn(3f);
    }

    private IEnumerator EnableGrayscale()
    {
        yield return null;

        myGrayscale.enabled = true;
    }

    private void AnotherLife()
    {
        myGrayscale.enabled = false;

        ActivateZoomOut();
    }

    private void ZoomOut()
    {
        ActivateZoomOut();
    }

    private void ShakeCitizen()
    {
        Shake(0.75f, 0.15f);
    }

    private void ShakeScooter()
    {
        Shake(1.0f, 0.15f);
    }

    private void ShakeSidewalkAccessory()
    {
        Shake(1.4f, 0.15f);
    }

    private void ShakeBoundary()
    {
        Shake(1.6f, 0.3f);
    }

    /// <summary>
    /// A call during a running shake replaces its magnitude and duration and restarts the timer.
    /// The 0.15 time scale stays in effect until UpdateCameraShake finishes the shake.
    /// </summary>
    public void Shake(float magnitude, float duration)
    {
        Time.timeScale = 0.15f;
        shaking = true;
        shakeMagnitude = magnitude;
        shakeDuration = duration;
        shakeTimer = 0;
    }

    /// <summary>
    /// The argument becomes the destination orthographic size.
    /// </summary>
    public void ActivateZoomIn(float fieldOfView)
    {
        cameraState = CameraZoomState.ZoomIn;

        destinationOrthoSize = fieldOfView;
    }

    public void ActivateZoomOut()
    {
        cameraState = CameraZoomState.ZoomOut;

        destinationOrthoSize = originalOrthoSize;
    }

    private void Awake()
    {
        myCamera = GetComponent<Camera>();
        originalAngle = transform.localEulerAngles;

        cameraState = CameraZoomState.None;

        myGrayscale = GetComponent<Grayscale>();

        currentOrthoSize = myCamera.orthographicSize;
        // Placeholder target. State None never reads it, and any Activate call overwrites it
        // before a zoom runs.
        destinationOrthoSize = 2f;
        originalOrthoSize = currentOrthoSize;
    }

    private void Update()
    {
        // Update state for the camera's rotation shake
        UpdateCameraShake();

        // Update state for the camera's zoom
        UpdateCameraZoom();
    }

    private void UpdateCameraShake()
    {
        if (shaking)
        {
            // Uses unscaled time because timeScale is 0.15 during a shake; with scaled time, a
            // 0.15 s shake would last about 1 s.
            shakeTimer += Time.unscaledDeltaTime;
            if (shakeTimer >= shakeDuration)
            {
                shaking = false;
                // Clamps the timer so the final frame has percent = 1 and zero magnitude.
                shakeTimer = shakeDuration;
                Time.timeScale = 1f;
            }

            float percent = shakeTimer / shakeDuration;
            // Quadratic falloff. For example, with magnitude 1 at the halfway point, percent = 0.5
            // and the magnitude is 1 * (1 - 0.25) = 0.75 degrees.
            float currentMagnitude = shakeMagnitude * (1 - (percent * percent));
            // NextFloat returns ±1, so each axis is offset by exactly ±currentMagnitude degrees,
            // with the sign chosen at random per frame.
            shakeOffset = new Vector3(NextFloat(), NextFloat(), NextFloat()) * currentMagnitude;

            transform.localEulerAngles = originalAngle;
            transform.localEulerAngles += shakeOffset;
        }
        else
        {
            transform.localEulerAngles = originalAngle;
        }
    }

    private void UpdateCameraZoom()
    {
        switch (cameraState)
        {
            case CameraZoomState.None:
                break;
            case CameraZoomState.ZoomIn:
                UpdateZoomIn();
                break;
            case CameraZoomState.ZoomOut:
                UpdateZoomOut();
                break;
            case CameraZoomState.Zoom:
                break;
        }
    }

    private void UpdateZoomIn()
    {
        //Lerp the camera's orthographic size
        float distance = destinationOrthoSize - currentOrthoSize;
        // Exponential easing. For example, going from 5 to 3 with smoothDeltaTime 0.02, distance
        // is -2 and the size changes by -2 * 3 * 0.02 = -0.12.
        currentOrthoSize += distance * cameraZoomSlideSpeed * Time.smoothDeltaTime;

        //If its close enough then jump straight to zoomed position
        if (Mathf.Abs(distance) <= 0.1f)
        {
            currentOrthoSize = destinationOrthoSize;
            // Switching to Zoom stops further easing, so the size holds until ActivateZoomOut is
            // called.
            ActivateZoom();
        }

        myCamera.orthographicSize = currentOrthoSize;
    }

    private void UpdateZoomOut()
    {
        //Lerp the camera's orthographic size
        float distance = destinationOrthoSize - currentOrthoSize;
        currentOrthoSize += distance * cameraZoomSlideSpeed * Time.smoothDeltaTime;

        //If its close enough then jump straight to the original size
        if (Mathf.Abs(distance) <= 0.1f)
        {
            currentOrthoSize = destinationOrthoSize;
            // Returning to None stops the easing once the original size is reached.
            cameraState = CameraZoomState.None;
        }

        myCamera.orthographicSize = currentOrthoSize;
    }

    private void ActivateZoom()
    {
        cameraState = CameraZoomState.Zoom;
    }

    private float NextFloat()
    {
        // The integer overload of Random.Range excludes its maximum, so the result is 0 or 1 and
        // the method yields -1 or 1 with equal odds.
        return (Random.Range(0, 2) == 0) ? -1f : 1f;
    }
}
