/*
 * Base for citizens that react to Player.OnDeliveredGood. When the delivery point is within √3 ≈
 * 1.73 units, it calls the virtual Animate hook, then on the first such event spawns a pooled
 * heart above the citizen. Because Animate runs before hasEmitHeart is set, subclasses can tell
 * the first nearby delivery from later ones. OnEnable resets the flag for pooled reuse, and Update
 * deactivates the citizen once the camera is 20 units past it in z.
 */
using UnityEngine;

public class CitizenDestination : MonoBehaviour
{
    private const float screenDistance = 20f;

    protected bool hasEmitHeart;
    
    protected virtual void OnEnable()
    {
        hasEmitHeart = false;

        Player.OnDeliveredGood += EmitHeart;
    }

    protected virtual void OnDisable()
    {
        Player.OnDeliveredGood -= EmitHeart;

        // Stops any movement coroutine a subclass started, so a reused object never resumes an old
        // animation.
        StopAllCoroutines();
    }

    protected virtual void EmitHeart(Vector3 destinationPosition)
    {
        Vector3 diff = transform.position - destinationPosition;

        // Compares squared distance with 3 to avoid a square root; 3 corresponds to a distance of
        // about 1.73.
        if (diff.sqrMagnitude < 3f)
        {
            Animate();

            if (hasEmitHeart == false)
            {
                GameObject heart = ObjectPools.CurrentObjectPool.HeartPool.GetPooledObject();
                // When the pool returns null, no heart appears, but the flag is still set below.
                if (heart != null)
                {
                    heart.transform.position = transform.position + transform.up;
                    heart.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
                    heart.SetActive(true);
                }
                hasEmitHeart = true;
            }
        }
    }

    protected virtual void Animate()
    {

    }

    private void Update()
    {
        // Deactivation runs OnDisable, which unsubscribes this citizen and stops its coroutines.
        if (Camera.main.transform.position.z > transform.position.z + screenDistance)
        {
            gameObject.SetActive(false);
        }
    }
}
