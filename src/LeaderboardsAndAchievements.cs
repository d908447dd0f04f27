/*
 * A singleton that persists across scenes and links the game to Google Play Games services through
 * the Prime31 plugin. It attempts a silent sign-in at start and caches leaderboard and achievement
 * metadata once a data reload succeeds. On game over, it submits a score to the leaderboard whose
 * title matches the active scene name. It also opens the leaderboard and achievement screens,
 * starting sign-in when needed. After a character is selected, it loads the player's score for the
 * matching leaderboard and raises it as OnScoreLoaded with the title. Leaderboards are matched
 * only by title string, so titles must equal scene or character names exactly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Prime31;

public class LeaderboardsAndAchievements : MonoBehaviour
{
    public static event ScoreLoaded OnScoreLoaded;
    private static LeaderboardsAndAchievements instance;

    public static LeaderboardsAndAchievements Instance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Both flags stay false until the metadata reload succeeds, and they guard every use of the
    /// cached lists except the score-loaded callback.
    /// </summary>
    private bool hasLeaderboardData;
    private bool hasAchievementData;

    private List<GPGLeaderboardMetadata> leaderboardMetadata;
    private List<GPGAchievementMetadata> achievementMetadata;

    private static Dictionary<string, int> db;

    private void Awake()
    {
        // The first instance wins; later copies destroy themselves and return early, so they never
        // call DontDestroyOnLoad.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        // DontDestroyOnLoad only applies to root objects, so a child instance lives only as long
        // as its scene.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    private void OnEnable()
    {
        UserInterfaceCamera.OnActivateGameOverScreen += ReportScore;

        GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
        GPGManager.reloadDataForKeySucceededEvent += ReloadDataForKeySucceededEvent;
        GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent += LoadCurrentPlayerLeaderboardScoreSucceededEvent;
        GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent += LoadCurrentPlayerLeaderboardScoreFailedEvent;
        // Selecting a character starts a delayed lookup of the player's score on the leaderboard
        // with that character's name.
        CharacterModel.OnCharacterSelected += LoadLeaderboardRank;
    }

    private void OnDisable()
    {
        UserInterfaceCamera.OnActivateGameOverScreen -= ReportScore;

        GPGManager.authenticationSucceededEvent -= AuthenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= AuthenticationFailedEvent;
        GPGManager.reloadDataForKeySucceededEvent -= ReloadDataForKeySucceededEvent;
        GPGManager.loadCurrentPlayerLeaderboardScoreSucceededEvent -= LoadCurrentPlayerLeaderboardScoreSucceededEvent;
        GPGManager.loadCurrentPlayerLeaderboardScoreFailedEvent -= LoadCurrentPlayerLeaderboardScoreFailedEvent;
        CharacterModel.OnCharacterSelected -= LoadLeaderboardRank;
    }

    private void Start()
    {
        // Tries to sign in without prompting; success and failure arrive through the events
        // subscribed above.
        PlayGameServices.attemptSilentAuthentication();
    }

    private void ReportScore()
    {
        // Before sign-in or before metadata arrives, the score is dropped, not queued.
        if (PlayGameServices.isSignedIn() && hasLeaderboardData)
        {
            for (int i = 0; i < leaderboardMetadata.Count; i++)
            {
                if (leaderboardMetadata[i].title == SceneManager.GetActiveScene().name)
                {
                    // Scenes in the first group submit the point score. Scenes in the second
                    // submit distance times 100, truncated, so 12.345 becomes 1234. Any other
                    // scene submits nothing.
                    switch (SceneManager.GetActiveScene().name)
                    {
                        case "Delivery Dude":
                        case "Gamer Girl":
                        case "Tacky Tourist":
                        case "Cute Couple":
                        case "Tardy Taxi":
                        case "Awkward Ambulance":
                        case "Busy Bus":
                        case "Cyclo Chimp":
                        case "Persistent Police":
                        case "Ravenous Rex":
                        case "Slick Skater":
                        case "Wicked Wheelchair":
                            PlayGameServices.submitScore(leaderboardMetadata[i].leaderboardId, CurrentScore.Instance.Score, string.Empty);
                            break;
                        case "Grumpy Goat":
                        case "Rude Rhino":
                        case "Wrecking Ball":
                        case "Crazy Cyclist":
                        case "Cozy Cart":
                        case "Paranoid Patient":
                        case "Reckless Robbers":
                        case "Jurassic Jeep":
                            PlayGameServices.submitScore(leaderboardMetadata[i].leaderboardId, (long)(CurrentDistance.Instance.Distance * 100), string.Empty);
                            break;
                    }
                }
            }
        }
    }

    public void ReportAchievements(int achievementNumber, float percentComplete)
    {
        if (PlayGameServices.isSignedIn() && hasAchievementData)
        {
            // Only the achievement is unlocked; percentComplete is not used. achievementNumber
            // indexes the metadata list in the order the service returns, so it must be within
            // that list.
            PlayGameServices.unlockAchievement(achievementMetadata[achievementNumber].achievementId, true);
        }
    }

    /// <summary>
    /// Signed in but before the metadata reload has arrived, there is no leaderboard to show yet.
    /// </summary>
    public void ShowLeaderboard()
    {
        if (PlayGameServices.isSignedIn())
        {
            // Checking the flag in the loop condition keeps the uncached list from being read.
            // Every leaderboard with a matching title is shown.
            for (int i = 0; hasLeaderboardData && i < leaderboardMetadata.Count; i++)
            {
                if (leaderboardMetadata[i].title == SceneManager.GetActiveScene().name)
                {
                    PlayGameServices.showLeaderboard(leaderboardMetadata[i].leaderboardId);
                }
            }
        }
        else
        {
            // Only starts sign-in; the leaderboard is not shown afterwards unless the call is made
            // again.
            PlayGameServices.authenticate();
        }
    }

    public void ShowAchievements()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.showAchievements();
        }
        else
        {
            PlayGameServices.authenticate();
        }
    }

    public void GetPlayerScores()
    {
    }

    public void GetPlayerScore(string leaderboardTitle)
    {
        // Does nothing until the metadata is cached. The score comes back later through the
        // succeeded or failed callback.
        if (hasLeaderboardData)
        {
            for (int i = 0; i < leaderboardMetadata.Count; i++)
            {
                if (leaderboardTitle == leaderboardMetadata[i].title)
                {
                    PlayGameServices.loadCurrentPlayerLeaderboardScore(leaderboardMetadata[i].leaderboardId, GPGLeaderboardTimeScope.AllTime, false);
                    // Only the first leaderboard with a matching title is requested.
                    break;
                }
            }
        }
    }

    private void AuthenticationSucceededEvent(string param)
    {
        Debug.Log("authenticationSucceededEvent: " + param);
    }

    private void AuthenticationFailedEvent(string error)
    {
        Debug.Log("authenticationFailedEvent: " + error);
    }

    private void ReloadDataForKeySucceededEvent(string param)
    {
        // Both lists are fetched and flagged together whenever any data reload succeeds, whatever
        // key is passed.
        hasLeaderboardData = true;
        leaderboardMetadata = PlayGameServices.getAllLeaderboardMetadata();
        hasAchievementData = true;
        achievementMetadata = PlayGameServices.getAllAchievementMetadata();
    }

    private void LoadLeaderboardRank(CharacterModel characterModel)
    {
        // Cancels any lookup still waiting, so quick re-selections within 5 seconds load only the
        // last character.
        StopAllCoroutines();
        StartCoroutine(DelayGetPlayerScore(characterModel.Name));
    }

    private IEnumerator DelayGetPlayerScore(string leaderboardName)
    {
        yield return new WaitForSeconds(5);
        GetPlayerScore(leaderboardName);
    }

    private void LoadCurrentPlayerLeaderboardScoreSucceededEvent(GPGScore score)
    {
        for (int i = 0; i < leaderboardMetadata.Count; i++)
        {
            // Maps the returned id back to its title and raises the event once for each matching
            // metadata entry.
            if (leaderboardMetadata[i].leaderboardId == score.leaderboardId)
            {
                if (OnScoreLoaded != null)
                {
                    OnScoreLoaded(score, leaderboardMetadata[i].title);
                }
            }
        }
    }

    private void LoadCurrentPlayerLeaderboardScoreFailedEvent(string leaderboardId, string error)
    {
        Debug.Log("loadCurrentPlayerLeaderboardScoreFailedEvent. leaderboardId: " + leaderboardId + ", error: " + error);
    }

    public delegate void ScoreLoaded(GPGScore score, string leaderboardName);
}
