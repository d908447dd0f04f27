/*
 * Drives a pooled scooter forward on its rigidbody, slowing when a forward raycast hits something
 * and speeding back up when the way is clear. It explodes when a player-tagged collider hits it or
 * when it tips over: its colliders stop being triggers, its rigidbodies get an explosion impulse,
 * and its renderers flash for 0.1 s. It deactivates outside x -12..12 or below y -0.2. Each
 * deactivation lowers the spawner's shared scooter count.
 */
using System.Collections;
using UnityEngine;

public class Scooter : MonoBehaviour
{
    const float maxXPosition = 12f;
    const float minXPosition = -12f;

    private float speed;
    private float maxSpeed;
    private Rigidbody myRigidbody;
    Vector3 raycastPosition;
    
    [SerializeField]
    private LayerMask RaycastLayerMask;

    public delegate void DefaultAction();
    public static event DefaultAction OnCrash;
    protected bool crashed;
    
    // Rendering Flash Logic
    private bool isFlashFinished;
    Renderer[] myRenderers;
    Material[] myMaterials;
    
    // Flash Material that the animals will flash to
    [SerializeField]
    private Material CrashFlash;

    Collider[] myChildColliders;
    Rigidbody[] myChildRigidbodies;

    [SerializeField]
    protected AudioClip OnCrashAudioClip;

    void Awake()
    {
        myRigidbody = GetComponent<Rigidbody>();
    }

    void OnEnable()
    {
        crashed = false;
        isFlashFinished = false;
        maxSpeed = Random.Range(1f, 3f);
        speed = maxSpeed;

        // The root body is made non-kinematic and stopped, so motion left over from a previous
        // crash doesn't carry into the reused scooter, whose max speed is 1 to 3.
        myRigidbody.isKinematic = false;
        myRigidbody.velocity = Vector3.zero;
        myRigidbody.angularVelocity = Vector3.zero;
    }

    void OnDisable()
    {
        // Runs on every deactivation, whether from leaving the bounds, falling or being eaten, so
        // the shared count falls each time.
        ScooterSpawner.DecrementNumberOfScooters();

        // Deactivating stops coroutines, so without this a flash cut short during its 0.1 s wait
        // would leave the flash material on.
        if(crashed && isFlashFinished == false)
        {
            for(int i = 0; i < myRenderers.Length; i++)
                myRenderers[i].material = myMaterials[i];

            isFlashFinished = true;
        }
    }

    void FixedUpdate()
    {
        if(!crashed)
        {
            raycastPosition = transform.position;
            raycastPosition.y += 0.5f;

            Debug.DrawLine(raycastPosition, raycastPosition + transform.forward * 1.5f, Color.red);

            RaycastHit raycastHit;
            if (Physics.Raycast(raycastPosition, transform.forward, out raycastHit, 1.5f, RaycastLayerMask))
            {
                // Speed changes by five times maxSpeed per second either way, so a full stop or a
                // full recovery takes 0.2 s; with a maxSpeed of 2, that is 10 units per second.
                speed -= Time.deltaTime * maxSpeed * 5.0f;
            }
            else
            {
                speed += Time.deltaTime * maxSpeed * 5.0f;
            }

            speed = Mathf.Clamp(speed, 0, maxSpeed);
            myRigidbody.MovePosition(transform.position + transform.forward * Time.fixedDeltaTime * speed);

            // An up-vector y below 0.4 means the scooter is tilted more than about 66 degrees from
            // upright; this tip-over explosion raises no crash event.
            if(transform.up.y < 0.4f)
            {
                Explode(transform.position);
            }
        }

        // Clean-Up these bastards!
        if(transform.position.x > maxXPosition)
        {
            // The bounds checks sit outside the crash guard, so crashed parts that fly past x ±12
            // or fall below y -0.2 are deactivated too.
            gameObject.SetActive(false);
        }

        if(transform.position.x < minXPosition)
        {
            gameObject.SetActive(false);
        }

        if(transform.position.y < -.2f)
        {
            gameObject.SetActive(false);
        }
    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
        if(crashed)
            return;

        if(collision.collider.CompareTag("Player") || collision.collider.CompareTag("PlayerBody"))
        {
            AudioManager.Instance.PlayAudioClip(OnCrashAudioClip, 1f, 0.6f);
            // The first contact point becomes the explosion centre, so the parts are pushed away
            // from where the player struck.
            Explode(collision.contacts[0].point);
            if(OnCrash != null)
                OnCrash();
        }
    }

    protected virtual void Explode(Vector3 explodePosition)
    {
        ExplodeAction(explodePosition);
        StartCoroutine(Flash());
    }

    protected void ExplodeAction(Vector3 explodePosition)
    {
        crashed = true;
        // GetComponentsInChildren includes the root, so its own colliders and rigidbody change as
        // well; turning triggers into solid colliders lets the freed parts collide.
        myChildColliders = transform.GetComponentsInChildren<Collider>();

        for(int i = 0; i < myChildColliders.Length; i++)
        {
            myChildColliders[i].isTrigger = false;
        }
        
        myChildRigidbodies = transform.GetComponentsInChildren<Rigidbody>();
        
        for(int i = 0; i < myChildRigidbodies.Length; i++)
        {
            myChildRigidbodies[i].isKinematic = false;
            myChildRigidbodies[i].AddExplosionForce(8f, explodePosition, 3f, 3f, ForceMode.Impulse);
        }
    }

    protected virtual IEnumerator Flash()
    {
        // Get a list of the (child and own) renderers
        myRenderers = GetComponentsInChildren<Renderer>();
        myMaterials = new Material[myRenderers.Length];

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
