/*
 * A pooled street prop that the player can knock over. Enabling clears its crash state and motion.
 * The first collision with a Player or PlayerBody collider plays a sound, applies an upward
 * explosion impulse at the contact point, raises OnCrash and shows CrashFlash on every child
 * renderer for 0.1 s. The prop deactivates itself once it falls below y = -0.1, and if that
 * happens during the flash the saved materials are put back.
 */
using UnityEngine;
using System.Collections;

public class SidewalkAccessory : MonoBehaviour
{
    private Rigidbody myRigidBody;
    private bool crashed;
    private bool isFlashed;
    private Renderer[] myRenderers;
    /// <summary>
    /// Holds each renderer's own material during the flash, in the same order as myRenderers.
    /// </summary>
    private Material[] myMaterials;

    [SerializeField]
    private Material CrashFlash;

    [SerializeField]
    private AudioClip OnCrashAudioClip;

    public delegate void DefaultAction();
    public static event DefaultAction OnCrash;

    void Awake()
    {
        myRigidBody = GetComponent<Rigidbody>();
        myRenderers = GetComponentsInChildren<Renderer>();
        myMaterials = new Material[myRenderers.Length];
    }    
    void OnEnable()
    {
        crashed = false;
        isFlashed = false;
        myRigidBody.velocity = Vector3.zero;
        myRigidBody.angularVelocity = Vector3.zero;
    }
    void OnDisable()
    {
        // if it is still flashing of crash when disabled reset the materials
        if (crashed && isFlashed)
        {
            // Deactivating the object stops the Flash coroutine before it can restore the
            // materials, so they are restored here instead.
            for (int i = 0; i < myRenderers.Length; i++)
            {
                myRenderers[i].material = myMaterials[i];
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // One crash per activation; further hits are ignored until OnEnable clears the flag.
        if (crashed)
        {
            return;
        }

        if (collision.collider.CompareTag("Player") || collision.collider.CompareTag("PlayerBody"))
        {
            crashed = true;
            AudioManager.Instance.PlayAudioClip(OnCrashAudioClip, 1.0f, 0.6f);
            // An impulse of 12 from the first contact point with radius 3 and upward modifier 3,
            // so the prop is thrown up and away.
            myRigidBody.AddExplosionForce(12.0f, collision.contacts[0].point, 3.0f, 3.0f, ForceMode.Impulse);
            if (OnCrash != null)
            {
                OnCrash();
            }
            StartCoroutine(Flash());
        }
    }

    void Update()
    {
        if (transform.position.y < -0.1f)
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator Flash()
    {
        isFlashed = true;

        for (int i = 0; i < myRenderers.Length; i++)
        {
            // Saved before the swap so both the coroutine and OnDisable can put them back.
            myMaterials[i] = myRenderers[i].material;
            myRenderers[i].material = CrashFlash;
        }

        yield return new WaitForSeconds(0.1f);

        for (int i = 0; i < myRenderers.Length; i++)
        {
            myRenderers[i].material = myMaterials[i];
        }

        isFlashed = false;
    }
}
