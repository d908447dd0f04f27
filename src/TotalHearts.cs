/*
 * Keeps the player's heart total in PlayerPrefs and shows a separately tracked display value on a
 * TextMeshPro. Hearts arriving during play raise only the display value, with a sound and a UI
 * effect, while the saved total adds Heart.TotalHearts when the game over screen opens. Direct
 * additions and purchases change both values and save at once.
 */
using UnityEngine;
using TMPro;

public class TotalHearts : MonoBehaviour
{
  TextMeshPro myTextMesh;
  /// <summary>
  /// The display value is raised on its own during play, apart from the saved total.
  /// </summary>
  int totalHeartsDisplay, totalHearts;

  /// <summary>
  /// Set in Awake; the last instance to wake replaces any earlier one.
  /// </summary>
  public static TotalHearts Instance;

  [SerializeField]
  AudioClip HeartPickupAudioClip;

  [SerializeField]
  AudioClip LargeHeartPickupAudioClip;

  [SerializeField]
  Transform HeartUIEffectLocation;

  [SerializeField]
  GameObject HeartUIEffect, HeartLargeUIEffect;

  public int TotalHeartsValue
  {
    get
    {
      return totalHearts;
    }
  }
  void OnEnable()
  {
    UserInterfaceCamera.OnActivateGameOverScreen += SaveNewTotal;
    Heart.OnTransitionOut += IncrementDisplayValue;
  }
  void OnDisable()
  {
    UserInterfaceCamera.OnActivateGameOverScreen -= SaveNewTotal;
    Heart.OnTransitionOut -= IncrementDisplayValue;
  }
  void Awake()
  {
    Instance = this;
    myTextMesh = GetComponent<TextMeshPro>();
    totalHearts = PlayerPrefs.GetInt("TotalHearts", 0);
    totalHeartsDisplay = totalHearts;
    myTextMesh.text = totalHeartsDisplay.ToString();
  }
  void SaveNewTotal()
  {
    // Adds the run's heart count to the stored total; the display value is not touched here.
    totalHearts += Heart.TotalHearts;
    PlayerPrefs.SetInt("TotalHearts", totalHearts);
  }
  public void AddMoreHearts(int amount)
  {
    // An amount above 1 picks the large sound and effect; 1, 0 or negative amounts use the small
    // ones.
    if (amount > 1)
    {
      AudioManager.Instance.PlayAudioClip(LargeHeartPickupAudioClip, 1f, 0.6f);
      Instantiate(HeartLargeUIEffect, HeartUIEffectLocation.position, HeartUIEffectLocation.rotation);
    }
    else
    {
      AudioManager.Instance.PlayAudioClip(HeartPickupAudioClip, 1f, 0.6f);
      Instantiate(HeartUIEffect, HeartUIEffectLocation.position, HeartUIEffectLocation.rotation);
    }
    totalHearts += amount;
    totalHeartsDisplay = totalHearts;
    PlayerPrefs.SetInt("TotalHearts", totalHearts);
    myTextMesh.text = totalHeartsDisplay.ToString();
  }
  public void PurchaseCharacter(int cost)
  {
    // Always plays the small sound and effect, whatever the cost.
    AudioManager.Instance.PlayAudioClip(HeartPickupAudioClip, 1f, 0.6f);
    Instantiate(HeartUIEffect, HeartUIEffectLocation.position, HeartUIEffectLocation.rotation);
    totalHearts -= cost;
    totalHeartsDisplay = totalHearts;
    PlayerPrefs.SetInt("TotalHearts", totalHearts);
    myTextMesh.text = totalHeartsDisplay.ToString();
  }
  void IncrementDisplayValue(int numHearts)
  {
    if (numHearts > 1)
    {
      AudioManager.Instance.PlayAudioClip(LargeHeartPickupAudioClip, 1f, 0.6f);
      Instantiate(HeartLargeUIEffect, HeartUIEffectLocation.position, HeartUIEffectLocation.rotation);
    }
    else
    {
      AudioManager.Instance.PlayAudioClip(HeartPickupAudioClip, 1f, 0.6f);
      Instantiate(HeartUIEffect, HeartUIEffectLocation.position, HeartUIEffectLocation.rotation);
    }
    // Only the displayed number changes here; nothing is saved.
    totalHeartsDisplay += numHearts;
    myTextMesh.text = totalHeartsDisplay.ToString();
  }
}
