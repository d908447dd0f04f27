/*
 * Keeps a sound object alive across scene loads, then destroys it on the first frame its
 * AudioSource is no longer playing.
 */
using UnityEngine;

public class AudioSourceDontDestroy : MonoBehaviour
{
    //Private Variables
    private AudioSource myAudioSource;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        myAudioSource = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (myAudioSource.isPlaying == false)
            Destroy(gameObject);
    }
}
