/*
 * A chasing AI car that starts at MinSpeed. When the player goes inactive it stops normal driving,
 * slides to the player's position over two seconds, then raises OnReachDeadPlayer; reactivating
 * the player cancels that approach.
 */
using UnityEngine;
using System.Collections;

public class Police : AIDriver
{
    public delegate void DefaultAction();

    public static event DefaultAction OnReachDeadPlayer;

    protected override void PlayerInactive()
    {
        base.PlayerInactive();

        StartCoroutine(TransitionToPlayer());
    }

    protected override void PlayerActive()
    {
        base.PlayerActive();

        // Stops TransitionToPlayer so a revived player is not reached.
        StopAllCoroutines();
    }

    protected override void OnTransitionIn()
    {
        drivingSpeed = MinSpeed;
        isPlayerActive = true;
    }

    IEnumerator TransitionToPlayer()
    {
        float timer = 0f;
        // The destination is read once, so later player movement is ignored; the timer advances
        // 0.5 per second and reaches 1 after two seconds.
        Vector3 startingPosition = position,
            destinationPosition = player.transform.position;

        // Faces the player but keeps only yaw, so the car does not tilt.
        transform.LookAt(destinationPosition);
        eulerAngles = transform.eulerAngles;
        eulerAngles.x = 0;
        eulerAngles.z = 0;
        transform.eulerAngles = eulerAngles;

        while (timer < 1f)
        {
            CheckGround();

            timer += Time.deltaTime * 0.5f;

            position = Vector3.Lerp(startingPosition, destinationPosition, timer);

            transform.position = position;

            yield return null;
        }

        if (OnReachDeadPlayer != null)
            OnReachDeadPlayer();
    }
}
