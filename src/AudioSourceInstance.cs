using UnityEngine;

/// <summary>
/// Deactivates instead of destroying when the sound ends, so the object can be reused. It must be
/// playing by its first Update after being enabled.
/// </summary>
public class AudioSourceInstance : MonoBehaviour
{
    //Private Variables
    private AudioSource myAudioSource;

    void Awake()
    {
        myAudioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(myAudioSource.isPlaying == false)
            gameObject.SetActive(false);
    }
}
