/*
 * Adds a second crash cause to the citizen. Contact with something tagged RavenousRex gives the
 * same sound and impulse, then flashes and deactivates the citizen and raises a rex-eaten event
 * instead of the crash event.
 */
using System.Collections;
using UnityEngine;

public class JeepCitizenMovement : CitizenMovement
{
    public delegate void DefaultAction();
    public static event DefaultAction OnRexEat;

    protected override void Explode(Collider other)
    {
        base.Explode(other);

        // Checking crashed after the base call keeps a player hit from also counting as a rex hit.
        if(!crashed && other.CompareTag("RavenousRex"))
        {
            crashed = true;
            AudioManager.Instance.PlayAudioClip(OnCrashAudioClip, 1f, 0.6f);

            myRigidBody.isKinematic = false;
            myRigidBody.AddExplosionForce(10f, other.transform.position, 10.0f, 3f, ForceMode.Impulse);
    
            StartCoroutine(RexEat());

            if(OnRexEat != null)
                OnRexEat();
        }
    }

    protected IEnumerator RexEat()
    {
        yield return Flash();
        gameObject.SetActive(false);
    }
}
