/*
 * Stores the player's energy as the x scale of this object. It drains over time while unpaused,
 * drops on crashes and police hits, and rises on gas tanks. Emptying by drain or by crash raises a
 * static event and freezes the bar until a gas tank is collected, which raises OnAnotherLife.
 * Reaching a destination pauses drain and raises OnInvincible. A finished delivery resumes drain
 * after one second, and a skater jump pauses it for 1.25 seconds. The colour is a gradient
 * evaluated at the current energy.
 */
using UnityEngine;
using System.Collections;

public class EnergyBar : MonoBehaviour
{
    public delegate void DefaultAction();
    public static event DefaultAction OnEnergyDepleted;
    public static event DefaultAction OnCrashDepleted;
    public static event DefaultAction OnInvincible;
    public static event DefaultAction OffInvincible;
    public static event DefaultAction OnAnotherLife;

    public float DecayRate { get { return decayRate; } }
    [SerializeField]
    private float decayRate;
    [SerializeField]
    private float energyDecrease;
    [SerializeField]
    private float energyIncrease;

    /// <summary>
    /// Starts true, so nothing drains until Player.OnStartGame unpauses.
    /// </summary>
    private bool pauseEnergy = true;

    /// <summary>
    /// Working copy of the local scale: x is the energy level, and z is set to 0 on depletion and
    /// back to 1 on revival. It is written back to transform.localScale after each change.
    /// </summary>
    private Vector3 energy;

    /// <summary>
    /// While set, drain, colour updates, crashes and goat losses are all ignored. Only
    /// IncreaseEnergy clears it.
    /// </summary>
    private bool isEnergyDepleted;
    private bool isCrashed;

    [SerializeField]
    private AudioClip FuelOutAudioClip;
    [SerializeField]
    private AudioClip FuelInAudioClip;

    [SerializeField]
    private Gradient energyColor;
    private Renderer myRenderer;

    private void OnEnable()
    {
        CitizenMovement.OnCrash += DecreaseEnergy;
        Scooter.OnCrash += DecreaseEnergy;
        SidewalkAccessory.OnCrash += DecreaseEnergy;
        Player.OnBoundaryCrash += DecreaseEnergy;
        GasTank.OnGasTankCollected += IncreaseEnergy;
        DestinationBox.OnDestinationReached += PauseEnergy;
        Player.OnFinishedDelivery += UnpauseEnergy;
        Player.OnStartGame += UnpauseEnergyImmediate;
        PlayerRampage.OnBoundaryHit += GoatEnergyLoss;
        PlayerRobbers.OnPoliceHit += DecreaseEnergy;
        SlickSkater.OnJump += SlickSkaterInvincible;
    }

    private void OnDisable()
    {
        CitizenMovement.OnCrash -= DecreaseEnergy;
        Scooter.OnCrash -= DecreaseEnergy;
        SidewalkAccessory.OnCrash -= DecreaseEnergy;
        Player.OnBoundaryCrash -= DecreaseEnergy;
        GasTank.OnGasTankCollected -= IncreaseEnergy;
        DestinationBox.OnDestinationReached -= PauseEnergy;
        Player.OnFinishedDelivery -= UnpauseEnergy;
        Player.OnStartGame -= UnpauseEnergyImmediate;
        PlayerRampage.OnBoundaryHit -= GoatEnergyLoss;
        PlayerRobbers.OnPoliceHit -= DecreaseEnergy;
        SlickSkater.OnJump -= SlickSkaterInvincible;
    }

    private void PauseEnergy(Vector3 destinationPosition)
    {
        // Cancels any pending unpause timer, so an earlier delivery or skater coroutine cannot
        // resume drain while the player is at the destination.
        StopAllCoroutines();

        pauseEnergy = true;

        if (OnInvincible != null)
        {
            OnInvincible();
        }
    }

    private void UnpauseEnergyImmediate()
    {
        pauseEnergy = false;

        if (OffInvincible != null)
        {
            OffInvincible();
        }
    }

    private void UnpauseEnergy()
    {
        // Drain and OffInvincible resume only after a one-second delay.
        StartCoroutine(UnpauseEnergyRoutine());
    }

    private void SlickSkaterInvincible()
    {
        // A new jump cancels the previous jump's timer, so the 1.25 seconds count from the latest
        // jump.
        StopAllCoroutines();

        pauseEnergy = true;

        if (OnInvincible != null)
        {
            OnInvincible();
        }

        StartCoroutine(UnpauseSlickSkaterEnergyRoutine());
    }

    private IEnumerator UnpauseSlickSkaterEnergyRoutine()
    {
        yield return new WaitForSeconds(1.25f);

        UnpauseEnergyImmediate();
    }

    private IEnumerator UnpauseEnergyRoutine()
    {
        yield return new WaitForSeconds(1f);

        UnpauseEnergyImmediate();
    }

    void Start()
    {
        energy = transform.localScale;
        myRenderer = GetComponent<Renderer>();
        myRenderer.material.color = energyColor.Evaluate(1f);
    }

    void Update()
    {
        UpdateEnergy();
    }

    private void UpdateEnergy()
    {
        if (isEnergyDepleted)
        {
            return;
        }

        // The colour is refreshed while paused too, but it freezes at its last value once
        // depleted.
        myRenderer.material.color = energyColor.Evaluate(energy.x);

        if (pauseEnergy)
        {
            return;
        }

        // decayRate is energy lost per second. At 0.1, a full bar of 1 empties in 10 seconds.
        energy.x -= Time.deltaTime * decayRate;
        CheckIfDepleted();
        transform.localScale = energy;
    }

    private void IncreaseEnergy()
    {
        // Collecting a tank while depleted revives the bar. The flags are cleared, z is restored
        // and OnAnotherLife is raised before the energy is added.
        if (isEnergyDepleted)
        {
            isEnergyDepleted = false;
            isCrashed = false;
            energy.z = 1f;

            if (OnAnotherLife != null)
            {
                OnAnotherLife();
            }
        }

        AudioManager.Instance.PlayAudioClip(FuelInAudioClip, 1.0f, 0.6f);
        // The tank adds energy even on revival. Since depletion clamped x to 0, a revived bar
        // starts at energyIncrease, capped at 1.
        energy.x += energyIncrease;
        CheckIfFull();

        transform.localScale = energy;
    }

    private void DecreaseEnergy()
    {
        // Crashes are ignored while paused, so invincibility periods take effect here.
        if (pauseEnergy || isEnergyDepleted)
        {
            return;
        }

        energy.x -= energyDecrease;
        CheckIfFull();
        // Crash hits use the crash check, which sets isCrashed and plays no fuel-out sound.
        CheckIfCrashDepleted();

        transform.localScale = energy;
    }

    private void GoatEnergyLoss()
    {
        if (pauseEnergy || isEnergyDepleted)
        {
            return;
        }

        energy.x += energyIncrease;
        // This uses the fuel-out check rather than the crash check, so emptying here plays the
        // fuel-out sound and raises OnEnergyDepleted.
        CheckIfDepleted();

        transform.localScale = energy;
    }

    private void CheckIfDepleted()
    {
        // After a crash depletion, isCrashed holds back a fuel-out event until another life.
        if (energy.x < 0f && !isEnergyDepleted && !isCrashed)
        {
            // Clamps to an empty bar. A z scale of 0 collapses the bar along that axis until
            // revival.
            energy.x = 0f;
            energy.z = 0f;
            isEnergyDepleted = true;
            AudioManager.Instance.PlayAudioClip(FuelOutAudioClip, 1.0f, 0.6f);
            if (OnEnergyDepleted != null)
            {
                OnEnergyDepleted();
            }
        }
    }

    /// <summary>
    /// Sets isCrashed, which holds back fuel-out events until another life, and does not play the
    /// fuel-out sound.
    /// </summary>
    private void CheckIfCrashDepleted()
    {
        if (energy.x < 0f && !isEnergyDepleted)
        {
            energy.x = 0f;
            energy.z = 0f;
            isEnergyDepleted = true;
            isCrashed = true;

            if (OnCrashDepleted != null)
            {
                OnCrashDepleted();
            }
        }
    }

    private void CheckIfFull()
    {
        if (energy.x > 1f)
        {
            energy.x = 1f;
        }
    }

    /// <summary>
    /// The new rate applies from the next UpdateEnergy call.
    /// </summary>
    public void SetDecayRate(float newDecayRate)
    {
        decayRate = newDecayRate;
    }
}
