/*
 * Citizen that attaches to the object tagged Stretcher when a delivery lands nearby. When the
 * delivery finishes, it detaches, resets its scale and deactivates itself. The base class handles
 * subscription to deliveries and the proximity test.
 */
using UnityEngine;

public class CitizenAmbulance : CitizenDestination
{
    private GameObject stretcher;

    private bool isOnStretcher;

    private Vector3 localScale;

    protected override void OnEnable()
    {
        base.OnEnable();

        Player.OnFinishedDelivery += DisableCitizen;
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Player.OnFinishedDelivery -= DisableCitizen;
    }

    private void Awake()
    {
        // Looked up once, so an object tagged Stretcher must exist when this Awake runs.
        stretcher = GameObject.FindGameObjectWithTag("Stretcher");

        localScale = new Vector3(0.75f, 0.75f, 0.75f);
    }

    protected override void Animate()
    {
        transform.parent = stretcher.transform;

        isOnStretcher = true;
    }

    private void DisableCitizen()
    {
        if (isOnStretcher)
        {
            transform.parent = null;

            isOnStretcher = false;

            // Sets a fixed 0.75 scale before deactivating so the next enable of this pooled object
            // starts at that scale.
            transform.localScale = localScale;

            gameObject.SetActive(false);
        }
    }
}
