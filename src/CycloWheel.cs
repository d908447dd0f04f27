/*
 * Rotates a wheel about local X at a fixed rate between a start or finished-delivery event and
 * reaching a destination. An energy-depleted crash decays the rate to zero, and because the field
 * itself reaches zero, later start events spin it at zero.
 */
using UnityEngine;
using System.Collections;

public class CycloWheel : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed;

    private bool isDriving;

    private void OnEnable()
    {
        StartGame.OnTransitionIn += StartRotating;
        DestinationBox.OnDestinationReached += StopRotating;
        Player.OnFinishedDelivery += StartRotating;
        EnergyBar.OnCrashDepleted += SlowRotation;
    }

    private void OnDisable()
    {
        StartGame.OnTransitionIn -= StartRotating;
        DestinationBox.OnDestinationReached -= StopRotating;
        Player.OnFinishedDelivery -= StartRotating;
        EnergyBar.OnCrashDepleted -= SlowRotation;
    }

    private void StartRotating()
    {
        isDriving = true;
    }

    /// <summary>
    /// The destination position is ignored; only the driving flag changes.
    /// </summary>
    private void StopRotating(Vector3 place)
    {
        isDriving = false;
    }

    private void SlowRotation()
    {
        // The decay coroutine runs whether or not the wheel is driving.
        StartCoroutine(SlowRotationRoutine());
    }

    private IEnumerator SlowRotationRoutine()
    {
        while (rotationSpeed > 0) //slow down gradually
        {
            // At 5 per second, a speed of 20 takes about 4 seconds to reach zero.
            rotationSpeed -= Time.deltaTime * 5;
            yield return null;
        }
        rotationSpeed = 0;
    }

    private void Update()
    {
        if (isDriving)
        {
            transform.Rotate(Time.deltaTime * rotationSpeed, 0, 0);
        }
    }
}
