/*
 * Citizen that starts bobbing endlessly in place once a delivery lands nearby. The loop never
 * exits on its own; it ends when the base OnDisable stops all coroutines.
 */
using System.Collections;
using UnityEngine;

public class CitizenDelivery : CitizenDestination
{
    // Private
    private Vector3 position;

    protected override void Animate()
    {
        StartCoroutine(JumpRoutine());
    }

    private IEnumerator JumpRoutine()
    {
        position = transform.position;
        float yPosition = position.y;
        float zPosition = position.z;

        float timer = 0;

        while (true)
        {
            timer += Time.deltaTime * 10;
            // The absolute sine gives a bounce of 0 to 0.2 units that repeats every π / 10 ≈ 0.31
            // s.
            position.y = yPosition + Mathf.Abs(Mathf.Sin(timer)) * 0.2f;
            // z stays between the start value and 0.2 units beyond it, and equals the start value
            // at timer 0.
            position.z = zPosition - Mathf.Cos(timer) * 0.1f + 0.1f;
            transform.position = position;

            yield return null;
        }
    }
}
