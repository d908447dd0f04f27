using UnityEngine;

/// <summary>
/// Plays one-shot sound effects through free AudioSources from the scene's pool, only while the
/// "SoundEffects" setting is on. A finished source hands itself back through AudioSourceInstance.
/// </summary>
public class AudioManager : MonoBehaviour
{
  public static AudioManager Instance;

  bool isSoundOn;

  void OnEnable()
  {
    SoundEffectsButton.OnSoundButtonPressed += SetSoundOn;
  }
  void OnDisable()
  {
    SoundEffectsButton.OnSoundButtonPressed -= SetSoundOn;
  }
  void Awake()
  {
    Instance = this;
    // Defaults to on when nothing is saved, as SoundEffectsButton does.
    isSoundOn = PlayerPrefs.GetInt("SoundEffects", 1) == 1;
  }
  void SetSoundOn(bool isOn)
  {
    isSoundOn = isOn;
  }
  /// <summary>
  /// The sound is skipped when effects are off or every pooled source is busy; the pool never
  /// grows.
  /// </summary>
  public void PlayAudioClip(AudioClip clip, float pitch, float volume)
  {
    if (!isSoundOn)
    {
      return;
    }
    GameObject pooledSource = ObjectPools.CurrentObjectPool.AudioSourcePool.GetPooledObject();
    if (pooledSource == null)
    {
      return;
    }
    // Activated before Play, since a disabled source does not play, and playing before its first
    // Update so AudioSourceInstance does not hand it straight back.
    pooledSource.SetActive(true);
    AudioSource source = pooledSource.GetComponent<AudioSource>();
    source.clip = clip;
    source.pitch = pitch;
    source.volume = volume;
    source.Play();
  }
}
