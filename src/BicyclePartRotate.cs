/*
 * Spins this part about its local X axis at a rate scaled by the parent cyclist's current driving
 * speed. When the energy-depleted crash event fires, the rate winds down gradually to zero.
 */
using UnityEngine;
using System.Collections;

public class BicyclePartRotate : MonoBehaviour
{
    private CrazyCyclist crazyCyclist;

    [SerializeField]
    private float rotationSpeed;

    private void Awake()
    {
        // Requires a CrazyCyclist on the direct parent, because Update reads its speed every
        // frame.
        crazyCyclist = transform.parent.GetComponent<CrazyCyclist>();
    }

    private void OnEnable()
    {
        EnergyBar.OnCrashDepleted += SlowRotation;
    }

    private void OnDisable()
    {
        EnergyBar.OnCrashDepleted -= SlowRotation;
    }

    private void SlowRotation()
    {
        StartCoroutine(SlowRotationRoutine());
    }

    private IEnumerator SlowRotationRoutine()
    {
        while (rotationSpeed > 0) //slow down gradually
        {
            // At 5 units per second, a rotationSpeed of 10 reaches zero after about 2 seconds.
            rotationSpeed -= Time.deltaTime * 5;
            yield return null;
        }
        rotationSpeed = 0;
    }

    private void Update()
    {
        transform.Rotate(Time.deltaTime * crazyCyclist.DrivingSpeedValue * rotationSpeed, 0, 0);
    }
}
