/*
 * A Player that, while driving with energy left, slowly accelerates up to a cap. Each time it
 * passes the next distance mark along Z, it plays a sound and spawns a pooled heart just above
 * itself.
 */
using UnityEngine;

public class CrazyCyclist : Player
{
    [SerializeField]
    private float maxTopSpeed = 18;
    [SerializeField]
    private AudioClip HeartAudioClip;

    /// <summary>
    /// The first heart comes at z 15.6, and every later one comes 31.2 units further on.
    /// </summary>
    private float distanceToHeart = 15.6f;
    private float nextHeartDistance = 31.2f;

    public float DrivingSpeedValue
    {
        get { return DrivingSpeed; }
    }

    protected override void Update()
    {
        base.Update();

        if (isOutOfEnergy)
        {
            return;
        }

        if (isDriving)
        {
            // Acceleration is 0.1 per second, so climbing from 10 to the default cap of 18 takes
            // 80 seconds.
            DrivingSpeed += Time.deltaTime * 0.1f;
            if (DrivingSpeed > maxTopSpeed)
            {
                DrivingSpeed = maxTopSpeed;
            }

            if (transform.position.z >= distanceToHeart)
            {
                AudioManager.Instance.PlayAudioClip(HeartAudioClip, 1.0f, 0.6f);

                GameObject heart = ObjectPools.CurrentObjectPool.HeartPool.GetPooledObject();
                // If the pool is empty, no heart appears for this mark.
                if (heart != null)
                {
                    heart.transform.position = transform.position + transform.up;
                    heart.transform.rotation = Quaternion.Euler(0, 90, 0);
                    heart.SetActive(true);
                }

                // The mark advances even when no heart was spawned, so the sequence runs 15.6,
                // 46.8, 78.0 and a missed heart is not retried.
                distanceToHeart += nextHeartDistance;
                nextHeartDistance = 31.2f;
            }
        }
    }
}
