/*
 * Moves this object between its starting local position and a fixed center point (0, 1.5, 0) in
 * response to game events, and sways its rotation while sway is active. Both CenterPivot overloads
 * turn sway on and slide to the center; OriginalPivot turns sway off and slides back.
 * TransitionPivotRoutine eases the shared localPosition toward destinationPivot, and Update
 * applies the sinusoidal rotation. Start caches the initial position and angles that both use.
 */
using System.Collections;
using UnityEngine;

public class CameraPivot : MonoBehaviour
{
    private const float transitionSpeed = 1f;

    private Vector3 localPosition;
    private Vector3 centerPosition;
    private Vector3 originalPosition;
    private Vector3 destinationPivot;

    private bool isRotationActive;

    private Vector3 localRotation;
    /// <summary>
    /// Starting at PI makes cos equal -1, so the x offset cos * 5 + 5 begins at 0 and the sway
    /// starts from the initial angle.
    /// </summary>
    private float xTimer = Mathf.PI;
    private float yTimer;
    private float xRotation;
    private float yRotation;

    /// <summary>
    /// Only gates sway at game start; centering turns sway on regardless of this flag.
    /// </summary>
    [SerializeField]
    private bool RotateDuringGameplay;

    private void OnEnable()
    {
        Player.OnStartGame += EnableRotation;
        DestinationBox.OnDestinationReached += CenterPivot;
        Player.OnFinishedDelivery += OriginalPivot;
        EnergyBar.OnCrashDepleted += CenterPivot;
        EnergyBar.OnEnergyDepleted += CenterPivot;
        EnergyBar.OnAnotherLife += OriginalPivot;
    }

    private void OnDisable()
    {
        Player.OnStartGame -= EnableRotation;
        DestinationBox.OnDestinationReached -= CenterPivot;
        Player.OnFinishedDelivery -= OriginalPivot;
        EnergyBar.OnCrashDepleted -= CenterPivot;
        EnergyBar.OnEnergyDepleted -= CenterPivot;
        EnergyBar.OnAnotherLife -= OriginalPivot;
    }

    private void EnableRotation()
    {
        if (RotateDuringGameplay)
        {
            isRotationActive = true;
        }
    }

    private void CenterPivot()
    {
        isRotationActive = true;

        destinationPivot = centerPosition;

        StartCoroutine(TransitionPivotRoutine());
    }

    /// <summary>
    /// Signature matching DestinationBox.OnDestinationReached; the position argument is ignored.
    /// </summary>
    private void CenterPivot(Vector3 destinationPosition)
    {
        isRotationActive = true;

        destinationPivot = centerPosition;

        StartCoroutine(TransitionPivotRoutine());
    }

    private void OriginalPivot()
    {
        // Stopping sway leaves the last swayed rotation in place rather than restoring the start
        // angles.
        isRotationActive = false;

        destinationPivot = originalPosition;

        StartCoroutine(TransitionPivotRoutine());
    }

    private IEnumerator TransitionPivotRoutine()
    {
        Vector3 direction = destinationPivot - localPosition;
        while (direction.sqrMagnitude > 0.001f)
        {
            // Each frame covers smoothDeltaTime * transitionSpeed of the remaining gap, so the
            // approach slows as the object nears the target.
            localPosition = localPosition + direction * Time.smoothDeltaTime * transitionSpeed;
            direction = destinationPivot - localPosition;
            transform.localPosition = localPosition;

            yield return(null);
        }

        // The loop stops once the squared distance is at most 0.001 (about 0.03 units); this step
        // snaps to the exact target.
        localPosition = destinationPivot;
        transform.localPosition = localPosition;
    }

    private void Start()
    {
        localPosition = transform.localPosition;
        originalPosition = transform.localPosition;

        localRotation = transform.localEulerAngles;
        xRotation = localRotation.x;
        yRotation = localRotation.y;

        centerPosition = new Vector3(0f, 1.5f, 0f);
    }

    private void Update()
    {
        if (isRotationActive)
        {
            xTimer += Time.smoothDeltaTime * 0.2f;
            yTimer += Time.smoothDeltaTime * 0.1f;

            // x stays between xRotation and xRotation + 10 degrees, and y swings ±40 degrees
            // around yRotation. The x period is 2π / 0.2 ≈ 31 s and the y period ≈ 63 s.
            localRotation.x = xRotation + Mathf.Cos(xTimer) * 5f + 5f;
            localRotation.y = yRotation + Mathf.Sin(yTimer) * 40f;

            transform.localEulerAngles = localRotation;
        }
    }
}
