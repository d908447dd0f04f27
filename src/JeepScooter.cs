/*
 * Extends the scooter so that a collision with something tagged RavenousRex plays the crash sound
 * and blows the scooter apart from the first contact point. It then flashes and deactivates the
 * scooter, raising a rex-eaten event rather than the crash event.
 */
using System.Collections;
using UnityEngine;

public class JeepScooter : Scooter
{
    public delegate void DefaultAction();
    public static event DefaultAction OnRexEat;

    protected override void OnCollisionEnter(Collision collision)
    {
        // The base returns early if crashed, and so does this branch.
        base.OnCollisionEnter(collision);

        if(!crashed && collision.collider.CompareTag("RavenousRex"))
        {
            AudioManager.Instance.PlayAudioClip(OnCrashAudioClip, 1f, 0.6f);
            ExplodeRex(collision.contacts[0].point);

            if(OnRexEat != null)
                OnRexEat();
        }
    }

    void ExplodeRex(Vector3 explodePosition)
    {
        // ExplodeAction is used instead of Explode so that the flash runs only once, inside
        // RexEat.
        ExplodeAction(explodePosition);
        StartCoroutine(RexEat());
    }

    protected IEnumerator RexEat()
    {
        yield return Flash();
        gameObject.SetActive(false);
    }
}
