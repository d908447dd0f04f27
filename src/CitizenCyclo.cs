/*
 * Citizen that rides on the player. The first nearby delivery (Animate runs before hasEmitHeart is
 * set) parents it to the player and hops it to a seat while it spins. A later delivery unparents
 * it and hops it 1.2 units sideways, away from world x = 0. Both paths fill the shared position
 * and angle fields and then run the same timed coroutine.
 */
using System.Collections;
using UnityEngine;

public class CitizenCyclo : CitizenDestination
{
    private GameObject player;

    private Vector3 localPosition;
    private Vector3 destinationPosition;

    private Vector3 localEulerAngles;
    private Vector3 destinationEulerAngles;

    private void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    protected override void Animate()
    {
        if (!hasEmitHeart)
        {
            EnterCyclo();
        }
        else
        {
            ExitCyclo();
        }
    }

    private void EnterCyclo()
    {
        transform.parent = player.transform;

        localPosition = transform.localPosition;
        destinationPosition = new Vector3(0f, 0.3f, 0.45f);

        localEulerAngles = transform.localEulerAngles;
        // Maps the angle into -180..180 so the lerp spins a bounded amount. For example, 350
        // becomes -10, and lerping to -360 turns the citizen -350 degrees.
        if (localEulerAngles.y > 180)
        {
            localEulerAngles.y -= 360f;
        }
        destinationEulerAngles = new Vector3(0f, -360f, 0f);

        StartCoroutine(TransitionToDestination());
    }

    private IEnumerator TransitionToDestination()
    {
        float timer = 0;
        Vector3 currentPosition = localPosition;
        float currentAngle = localEulerAngles.y;
        while (timer < 1)
        {
            // At a rate of 1.1 per second, the hop lasts about 0.91 s.
            timer += Time.deltaTime * 1.1f;

            localPosition.x = Mathf.SmoothStep(currentPosition.x, destinationPosition.x, timer);
            localPosition.z = Mathf.SmoothStep(currentPosition.z, destinationPosition.z, timer);
            // A linear rise to the target height plus a sine arc that peaks 1 unit up at mid-hop.
            // For example, at timer 0.5 with a target height of 0.3, y = 0.15 + 1 = 1.15.
            localPosition.y = (timer * destinationPosition.y) + Mathf.Sin(timer * Mathf.PI);
            transform.localPosition = localPosition;

            localEulerAngles.y = Mathf.Lerp(currentAngle, destinationEulerAngles.y, timer);
            transform.localEulerAngles = localEulerAngles;

            yield return null;
        }

        // timer can pass 1 on the last step, so the final pose is set exactly here.
        transform.localPosition = destinationPosition;
        transform.localEulerAngles = destinationEulerAngles;
    }

    private void ExitCyclo()
    {
        // Check which side of the player the citizen is. Move the citizen off left or right accordingly.
        bool isLeftOfPlayer = transform.position.x < 0;

        // With no parent, localPosition equals the world position, so the destination below is in
        // world space.
        transform.parent = null;
        if (isLeftOfPlayer)
        {
            destinationEulerAngles = new Vector3(0f, -90f, 0f);
            // Uses the citizen's current right axis, not the destination angle, to pick the
            // sideways offset.
            destinationPosition = transform.localPosition + transform.right * -1.2f;
            destinationPosition.y = 0.2f;
        }
        else
        {
            destinationEulerAngles = new Vector3(0f, 90f, 0f);
            destinationPosition = transform.localPosition + transform.right * 1.2f;
            destinationPosition.y = 0.2f;
        }

        localPosition = transform.localPosition;

        localEulerAngles = transform.localEulerAngles;
        // Normalized again so the lerp toward ±90 starts from the -180..180 range.
        if (localEulerAngles.y > 180)
        {
            localEulerAngles.y -= 360;
        }


        StartCoroutine(TransitionToDestination());
    }
}
