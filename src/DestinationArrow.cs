/*
 * Bobs the object up and down in a sine wave of height 0.2 around the local height it had in
 * Awake.
 */
using UnityEngine;

public class DestinationArrow : MonoBehaviour
{
    private Vector3 localPosition;
    private float yPosition;
    private float timer;
    private float twoPi;

    private void Awake()
    {
        localPosition = transform.localPosition;
        yPosition = transform.localPosition.y;
        twoPi = Mathf.PI * 2.0f;
    }

    void Update()
    {
        // The phase advances 10 radians per second, about 1.6 bobs a second. Wrapping at two pi
        // keeps the float from growing without bound.
        timer += Time.deltaTime * 10f;

        if (timer > twoPi)
        {
            timer -= twoPi;
        }

        localPosition.y = 0.2f * Mathf.Sin(timer) + yPosition;
        transform.localPosition = localPosition;
    }
}
