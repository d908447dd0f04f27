/*
 * Single music controller that moves between intro, gameplay and game over tracks on three
 * AudioSources. Game events call the Play methods, which record currentSong and crossfade with
 * coroutines: the new source rises at 4 per second, while the others wait 0.25 seconds and fall at
 * 1 per second. Master volume is only 0 or 1, loaded from PlayerPrefs and changed by the music
 * button. StopAllCoroutines runs before each change so old fades cannot fight new ones.
 */
using UnityEngine;
using System.Collections;

/// <summary>The DJ in charge of what song is played at what time.</summary>
public class SpinMasterDJ : MonoBehaviour
{
    public enum Song
    {
        Intro,
        Gameplay,
        GameOver
    }
    
    // The singleton instance
    private static SpinMasterDJ instance;

    // The currently playing song
    private Song currentSong;

    public AudioSource Intro;
    public AudioSource Gameplay;
    public AudioSource Wasted;

    // Master volume
    private float volume;

    public static SpinMasterDJ Instance
    {
        get
        {
            return instance;
        }
    }

    public Song CurrentSong
    {
        get
        {
            return currentSong;
        }
    }
    
    // Use this for initialization
    void Awake()
    {
        // A second instance destroys itself and returns before it can start any music.
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }

        // DontDestroyOnLoad applies only to root objects, so it is called only when there is no
        // parent.
        if(transform.parent == null)
            DontDestroyOnLoad(transform.gameObject);

        // Volume is still 0 here, so the intro fade-in ends at once; Start later gives Intro the
        // loaded volume.
        PlayIntro();

        // load master volume
        volume = (PlayerPrefs.GetInt("IsMusicOn", 1) == 1 ? 1f : 0f);
    }

    void OnEnable()
    {
        StartGame.OnAssignGameplayMusic += PlayGameplayMusic;
        EnergyBar.OnCrashDepleted += PlayGameOverMusic;
        EnergyBar.OnEnergyDepleted += PlayGameOverMusic;
        EnergyBar.OnAnotherLife += ResumeGameplayMusic;
        LoadShoppingMusic.OnAssignShoppingMusic += PlayGameplayMusic;
        MusicButton.OnMusicButtonPressed += OnMusicButton;
        LoadingBar.OnFinishedLoading += PlayIntro;
    }

    void OnDisable()
    {
        StartGame.OnAssignGameplayMusic -= PlayGameplayMusic;
        EnergyBar.OnCrashDepleted -= PlayGameOverMusic;
        EnergyBar.OnEnergyDepleted -= PlayGameOverMusic;
        EnergyBar.OnAnotherLife -= ResumeGameplayMusic;
        LoadShoppingMusic.OnAssignShoppingMusic -= PlayGameplayMusic;
        MusicButton.OnMusicButtonPressed -= OnMusicButton;
        LoadingBar.OnFinishedLoading -= PlayIntro;
    }

    void Start()
    {
        currentSong = Song.Intro;

        Intro.volume = volume;
        Gameplay.volume = 0f;
        Wasted.volume = 0f;
    }

    void OnMusicButton(bool isOn)
    {
        StopAllCoroutines();

        volume = (isOn ? 1f : 0f);

        if (isOn)
        {
            // Only the current track comes back at full volume; the others stay silent.
            switch (currentSong)
            {
                case Song.Intro:
                    Intro.volume = 1f;
                    break;
                case Song.Gameplay:
                    Gameplay.volume = 1f;
                    break;
                case Song.GameOver:
                    Wasted.volume = 1f;
                    break;
            }
        }
        else
        {
            Intro.volume = 0f;
            Gameplay.volume = 0f;
            Wasted.volume = 0f;
        }
    }
    
    /// <summary>Play the game's intro music.</summary>
    public void PlayIntro()
    {
        currentSong = Song.Intro;
        Intro.Play();
        StopAllCoroutines();
        StartCoroutine(FadeIn(Intro));
        StartCoroutine(FadeOut(Gameplay));
        StartCoroutine(FadeOut(Wasted));
    }
    
    /// <summary>Play some gameplay music.</summary>
    /// <param name="music">The song that will be played.</param>
    public void PlayGameplayMusic(AudioClip music)
    {
        currentSong = Song.Gameplay;
        Gameplay.clip = music;
        Gameplay.Play();
        StopAllCoroutines();
        StartCoroutine(FadeIn(Gameplay));
        StartCoroutine(FadeOut(Wasted));
        StartCoroutine(FadeOut(Intro));
    }

    /// <summary>
    /// Restarts whatever clip Gameplay already holds.
    /// </summary>
    public void PlayGameplayMusic()
    {
        currentSong = Song.Gameplay;
        Gameplay.Play();
        StopAllCoroutines();
        StartCoroutine(FadeIn(Gameplay));
        StartCoroutine(FadeOut(Wasted));
        StartCoroutine(FadeOut(Intro));
    }

    /// <summary>Resumes unpaused gameplay music.</summary>
    public void ResumeGameplayMusic()
    {
        // Does not call Play, so the gameplay source carries on from where it kept running at zero
        // volume.
        currentSong = Song.Gameplay;
        StopAllCoroutines();
        StartCoroutine(FadeIn(Gameplay));
        StartCoroutine(FadeOut(Wasted));
        StartCoroutine(FadeOut(Intro));
    }

    // Play the game over music
    public void PlayGameOverMusic()
    {
        currentSong = Song.GameOver;
        // Cuts straight to the game over track with no fades, and stops any fade that could raise
        // the other two again.
        Wasted.Play();
        Wasted.volume = volume;
        Intro.volume = 0f;
        Gameplay.volume = 0f;
        StopAllCoroutines();
    }

    IEnumerator FadeOut(AudioSource source)
    {
        // The delay lets the incoming track rise before this one falls; from volume 1 the fall
        // takes about one second.
        yield return new WaitForSeconds(0.25f);

        while (source.volume > 0f)
        {
            source.volume -= Time.deltaTime;
            yield return null;
        }
        source.volume = 0f;
    }

    IEnumerator FadeIn(AudioSource source)
    {
        while (source.volume < volume)
        {
            source.volume += Time.deltaTime * 4;
            yield return null;
        }
        // Snaps to the exact master volume, since the last step can overshoot; with music off the
        // loop is skipped and the source is silenced.
        source.volume = volume;
    }
}
