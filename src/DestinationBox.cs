/*
 * Marks a delivery drop-off. When the player drives in while alive, it plays a sound, raises
 * OnDestinationReached with its position, then fades itself, its arrow and its particle colour out
 * before deactivating. It follows player death through EnergyBar events, which it subscribes to
 * only while enabled. It also deactivates once the main camera is more than 20 units past it in z.
 * OnEnable resets colours and flags, so a reused box starts opaque and unreached.
 */
using UnityEngine;
using System.Collections;

public class DestinationBox : MonoBehaviour
{
    public delegate void DestinationReachedAction(Vector3 position);
    /// <summary>
    /// The event is static, so every box shares one list of listeners. Listeners subscribe once
    /// instead of once per box.
    /// </summary>
    public static event DestinationReachedAction OnDestinationReached;

    private const float screenDistance = 20f;

    [SerializeField]
    private Renderer arrowRenderer;

    [SerializeField]
    private ParticleSystem emitter;

    private Renderer myRenderer;
    private Color currentColor;
    private Color emitterColor;

    /// <summary>
    /// Set on the first valid entry, so the event and the fade start only once per activation even
    /// if the player re-enters.
    /// </summary>
    private bool isDestinationReached;
    /// <summary>
    /// True between a depletion event and OnAnotherLife. While it is set, entering the trigger is
    /// ignored.
    /// </summary>
    private bool isPlayerDead;

    [SerializeField]
    private AudioClip DropZone;

    private void Awake()
    {
        myRenderer = GetComponent<Renderer>();
        currentColor = myRenderer.material.color;
        emitterColor = emitter.startColor;
    }

    private void OnEnable()
    {
        currentColor.a = 1.0f;
        emitterColor.a = 1.0f;
        arrowRenderer.material.color = currentColor;
        myRenderer.material.color = currentColor;
        emitter.startColor = emitterColor;
        isDestinationReached = false;
        // Boxes only spawn while the player drives, so a box that missed OnAnotherLife while pooled
        // does not keep ignoring the player.
        isPlayerDead = false;

        EnergyBar.OnEnergyDepleted += Disable;
        EnergyBar.OnCrashDepleted += Disable;
        EnergyBar.OnAnotherLife += Enable;
    }

    private void OnDisable()
    {
        EnergyBar.OnEnergyDepleted -= Disable;
        EnergyBar.OnCrashDepleted -= Disable;
        EnergyBar.OnAnotherLife -= Enable;
    }

    private void Disable()
    {
        isPlayerDead = true;
    }

    private void Enable()
    {
        isPlayerDead = false;
    }

    private void Update()
    {
        // The box hides once the camera's z is more than 20 beyond its own. A box at z 100 hides
        // when the camera passes z 120.
        if (Camera.main.transform.position.z > transform.position.z + screenDistance)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && !isDestinationReached && !isPlayerDead)
        {
            AudioManager.Instance.PlayAudioClip(DropZone, 1.0f, 0.6f);
            isDestinationReached = true;
            // Raising a static event that has no subscribers would throw a null reference, hence
            // the check.
            if (OnDestinationReached != null)
            {
                OnDestinationReached(this.transform.position);
            }
            StartCoroutine(FadeOut());
        }
    }

    private IEnumerator FadeOut()
    {
        // Alpha runs from 1 down to -2 at 2.2 per second, about 1.4 seconds. The particle start
        // colour uses the same alpha as the renderers.
        while (currentColor.a > -2.0f)
        {
            currentColor.a -= Time.deltaTime * 2.2f;
            emitterColor.a = currentColor.a;
            arrowRenderer.material.color = currentColor;
            myRenderer.material.color = currentColor;
            emitter.startColor = emitterColor;
            yield return null;
        }

        gameObject.SetActive(false);
    }
}
