using System.Collections;
using UnityEngine;

/// <summary>
/// A citizen that boards the player on the first delivery event nearby and gets off on the next.
/// </summary>
public class CitizenBus : CitizenDestination
{
    private GameObject player;

    private Vector3 localPosition;
    private Vector3 destinationPosition;
    private Vector3 direction;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    protected override void Animate()
    {
        // hasEmitHeart is still false on the first call because the base sets it only after
        // Animate returns.
        if (hasEmitHeart == false)
        {
            EnterBus();
        }
        else
        {
            ExitBus();
        }
    }

    private void EnterBus()
    {
        transform.parent = player.transform;

        localPosition = transform.localPosition;
        destinationPosition = new Vector3(0, 0.4f, -0.7f);
        direction = destinationPosition - localPosition;

        StartCoroutine(TransitionToDestination());
    }

    private IEnumerator TransitionToDestination()
    {
        while (direction.sqrMagnitude > 0.01f)
        {
            // Moves twice the remaining gap per second, so it eases in and stops within 0.1 units.
            localPosition += direction * Time.deltaTime * 2f;
            transform.localPosition = localPosition;

            direction = destinationPosition - localPosition;

            yield return null;
        }

        transform.localPosition = destinationPosition;
    }

    private void ExitBus()
    {
        // Manipulate the citizen's position to the left or right of the bus
        bool isLeftOfOrigin = transform.position.x < 0;
        // Placed in front relative to the player before unparenting, so the exit point follows the
        // player's pose.
        transform.localPosition = new Vector3(0f, 0.4f, 2.5f);

        // Release the citizen from the player's hierarchy and give it a land position
        transform.parent = null;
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
        // Forward is already turned to face left or right, so the citizen walks 1.2 units
        // sideways, landing at height 0.2.
        destinationPosition = transform.localPosition + transform.forward * 1.2f;
        destinationPosition.y = 0.2f;
        direction = destinationPosition - localPosition;

        StartCoroutine(TransitionToDestination());
    }
}
