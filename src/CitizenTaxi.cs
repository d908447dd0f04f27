using System.Collections;
using UnityEngine;

/// <summary>
/// Citizen that rides in the player's vehicle. The first nearby delivery parents it to the player,
/// slides it to a seat and shrinks it to 0.6. A later delivery unparents it, faces it away from
/// world x = 0, slides it 1.2 units forward to ground height and regrows it to 0.75. Both paths set
/// the shared target fields and then run the same easing coroutine.
/// </summary>
public class CitizenTaxi : CitizenDestination
{
    private GameObject player;

    private Vector3 localPosition;
    private Vector3 destinationPosition;
    private Vector3 direction;
    private Vector3 localScale;
    private Vector3 destinationScale;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    protected override void Animate()
    {
        if (!hasEmitHeart)
        {
            EnterTaxi();
        }
        else
        {
            ExitTaxi();
        }
    }

    private void EnterTaxi()
    {
        transform.parent = player.transform;

        localPosition = transform.localPosition;
        destinationPosition = new Vector3(0, 0.1f, -0.5f);
        direction = destinationPosition - localPosition;

        localScale = transform.localScale;
        destinationScale = new Vector3(0.6f, 0.6f, 0.6f);

        StartCoroutine(TransitionToDestination());
    }

    private IEnumerator TransitionToDestination()
    {
        while(direction.sqrMagnitude > 0.01f)
        {
            // Each frame closes 2 * deltaTime of the remaining gap; the loop ends when the squared
            // distance is at most 0.01, about 0.1 units.
            localPosition += direction * Time.deltaTime * 2f;
            transform.localPosition = localPosition;

            direction = destinationPosition - localPosition;

            // Scale eases at the same rate but is not part of the loop test, so the final scale
            // comes from the snap after the loop.
            localScale += (destinationScale - localScale) * Time.deltaTime * 2f;
            transform.localScale = localScale;

            yield return null;
        }

        transform.localPosition = destinationPosition;
        transform.localScale = destinationScale;
    }

    private void ExitTaxi()
    {
        // Check whether the citizen is to the left or right of the origin
        bool isLeftOfOrigin = transform.position.x < 0;

        // Release the citizen from the player's hierarchy and give it a land position
        transform.parent = null;
        // Facing -90 degrees points forward along -x, so a citizen left of x = 0 walks further
        // left, and one on the right walks right.
        if (isLeftOfOrigin)
        {
            transform.eulerAngles = new Vector3(0f, -90f, 0f);
        }
        else
        {
            transform.eulerAngles = new Vector3(0f, 90f, 0f);
        }

        // Get the destination position of the citizen, forward of where it will currently be
        localPosition = transform.localPosition;
        destinationPosition = transform.localPosition + transform.forward * 1.2f;
        destinationPosition.y = 0.2f;
        direction = destinationPosition - localPosition;

        localScale = transform.localScale;
        destinationScale = new Vector3(0.75f, 0.75f, 0.75f);

        StartCoroutine(TransitionToDestination());
    }
}
