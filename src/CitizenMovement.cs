/*
 * Moves a pooled citizen forward on its rigidbody and steers it around whatever a forward raycast
 * hits. When a player-tagged collider touches it, it crashes: an explosion impulse pushes the
 * body, the crash event fires, and every child renderer shows a flash material for 0.1 s. OnEnable
 * resets state for reuse, and OnDisable restores the original materials if deactivation cut the
 * flash short. Subclasses override Explode and Flash to add other crash causes and follow-ups.
 */
using System.Collections;
using UnityEngine;

public class CitizenMovement : MonoBehaviour
{
    protected Rigidbody myRigidBody;

    private float speed;
    private float maxSpeed;

    private Vector3 raycastPosition;
    [SerializeField]
    private LayerMask RaycastLayerMask;

    private int rotationDirection;

    protected bool crashed;

    public delegate void DefaultAction();
    public static event DefaultAction OnCrash;

    private bool isFlashFinished = false;

    // Rendering Flash Logic
    Renderer[] myRenderers;
    /// <summary>
    /// Holds each renderer's own material while the flash material is shown; its indices match
    /// myRenderers.
    /// </summary>
    Material[] myMaterials;

    // Flash Material that the animals will flash to
    [SerializeField]
    private Material CrashFlash;
    [SerializeField]
    protected AudioClip OnCrashAudioClip;

    void Awake()
    {
        myRigidBody = GetComponent<Rigidbody>();

        myRenderers = GetComponentsInChildren<Renderer>();
        myMaterials = new Material[myRenderers.Length];
    }

    void OnEnable()
    {
        crashed = false;
        isFlashFinished = false;
        // Each reuse picks a speed of 0.5 to 1 units per second and a turning side of -1 or 1,
        // since the integer range 0..2 excludes 2.
        maxSpeed = Random.Range(0.5f, 1.0f);
        speed = maxSpeed;
        rotationDirection = (Random.Range(0, 2) == 0) ? -1 : 1;

        // Pooled citizens may come back after a crash, so the crash's motion is cleared before reuse.
        myRigidBody.velocity = Vector3.zero;
        myRigidBody.angularVelocity = Vector3.zero;
    }

    void OnDisable()
    {
        // Deactivating the object stops its coroutines, so without this a flash interrupted during
        // its 0.1 s wait would leave the flash material on.
        if(crashed && isFlashFinished == false)
        {
            for(int i = 0; i < myRenderers.Length; i++)
                myRenderers[i].material = myMaterials[i];
            
            isFlashFinished = true;
        }
    }

    void FixedUpdate()
    {
        // This check comes before the crash guard, so crashed citizens that fall off are
        // deactivated too.
        if(transform.position.y < -0.1f)
        {
            // We've fallen off the edge of the platform...
            gameObject.SetActive(false);
            return;
        }

        if (crashed)
            return;
        
        raycastPosition = transform.position;
        raycastPosition.y += 0.25f;
        
        Debug.DrawLine(raycastPosition, raycastPosition + transform.forward * 3.0f, Color.red);

        RaycastHit raycastHit;
        // Trigger colliders also count as obstacles because of QueryTriggerInteraction.Collide.
        if (Physics.Raycast(raycastPosition, transform.forward, out raycastHit, 3.0f, RaycastLayerMask, QueryTriggerInteraction.Collide))
        {
            // While blocked, speed drops by twice maxSpeed per second and reaches zero in 0.5 s,
            // and the citizen turns 1 degree per physics step. Once the ray is clear, full speed
            // returns at once.
            speed -= Time.deltaTime * maxSpeed * 2.0f;
            transform.Rotate(0, rotationDirection * 1.0f, 0);
        }
        else
        {
            speed = maxSpeed;
        }

        speed = Mathf.Clamp(speed, 0, maxSpeed);
        myRigidBody.MovePosition(transform.position + transform.forward * speed * Time.fixedDeltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        Explode(collision.collider);
    }

    protected virtual void Explode(Collider other)
    {
        if(crashed)
            return;

        if(other.CompareTag("Player") || other.CompareTag("PlayerBody"))
        {
            crashed = true;
            AudioManager.Instance.PlayAudioClip(OnCrashAudioClip, 1f, 0.6f);

            myRigidBody.isKinematic = false;
            myRigidBody.AddExplosionForce(10f, other.transform.position, 10.0f, 3f, ForceMode.Impulse);

            StartCoroutine(Flash());

            if(OnCrash != null)
                OnCrash();
        }
    }

    protected virtual IEnumerator Flash()
    {
        // Cache materials and flash material
        for(int i = 0; i < myRenderers.Length; i++)
        {
            myMaterials[i] = myRenderers[i].material;
            myRenderers[i].material = CrashFlash;
        }
        
        // Yield before going back to the original colors
        yield return new WaitForSeconds(0.1f);

        // Reset Material Colors
        for(int i = 0; i < myRenderers.Length; i++)
        {
            myRenderers[i].material = myMaterials[i];
        }

        isFlashFinished = true;
    }
}
