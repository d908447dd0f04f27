/*
 * An AI car the player can hit. FixedUpdate checks bounding-box overlap with the player's
 * collider. Each fresh contact flashes the car with CrashFlash, plays a sound, spawns a pooled
 * heart, pushes the car forward at full speed and raises OnRobberHit. isFlashing blocks repeat
 * hits during the 0.1 second flash.
 */
using UnityEngine;
using System.Collections;

public class Robbers : AIDriver
{
    public delegate void DefaultAction();

    public static event DefaultAction OnRobberHit;

    private Renderer[] myRenderers;
    private Material[] myMaterials;
    private bool isFlashing;

    [SerializeField]
    private Material CrashFlash;
    [SerializeField]
    private AudioClip playerHitAudioClip;

    private Collider playerCollider;

    protected override void Awake()
    {
        // Base Awake must run first, because it finds the player object used here.
        base.Awake();

        playerCollider = player.GetComponent<Collider>();
    }

    void FixedUpdate()
    {
        // Stays off until OnStartGame, and again while the player is inactive.
        if (isCollisionActive == false)
            return;

        if (myCollider.bounds.Intersects(playerCollider.bounds))
        {
            if (!isFlashing)
            {
                StartCoroutine(Flash());

                AudioManager.Instance.PlayAudioClip(playerHitAudioClip, 1f, 0.6f);

                // Spawn a heart
                GameObject heart = ObjectPools.CurrentObjectPool.HeartPool.GetPooledObject();
                if (heart != null)
                {
                    heart.transform.position = transform.position + transform.up;
                    // The heart appears one unit above the car along its up axis, with a fixed 90
                    // degree yaw.
                    heart.transform.rotation = Quaternion.Euler(0, 90, 0);
                    heart.SetActive(true);
                }

                position += transform.forward * 1.2f;
                drivingSpeed = MaxSpeed;

                if (OnRobberHit != null)
                    OnRobberHit();
            }
        }
    }

    IEnumerator Flash()
    {
        isFlashing = true;

        //Change material to white flash
        myRenderers = GetComponentsInChildren<Renderer>();
        // Each renderer's original material is saved at the same index so the loop after the wait
        // can restore it.
        myMaterials = new Material[myRenderers.Length];

        for (int i = 0; i < myRenderers.Length; ++i)
        {
            myMaterials[i] = myRenderers[i].material;
            myRenderers[i].material = CrashFlash;
        }

        yield return new WaitForSeconds(0.1f);

        //Reset the original material
        for (int i = 0; i < myRenderers.Length; ++i)
        {
            myRenderers[i].material = myMaterials[i];
        }
        isFlashing = false;
    }
}
