// Stands in for Prime31's Play Game Services plugin (PlayGameServices, GPGManager and its data classes): a local sign-in with metadata from GameServices.csv.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Prime31
{
  public enum GPGLeaderboardTimeScope { Unknown, Today, ThisWeek, AllTime }

  public class GPGLeaderboardMetadata { public string leaderboardId; public string title; }

  public class GPGAchievementMetadata { public string achievementId; public string name; }

  public class GPGScore { public string leaderboardId; public long value; public string scoreTag; }

  /// <summary>The events the game services report through.</summary>
  public static class GPGManager
  {
    public static event Action<string> authenticationSucceededEvent;
    public static event Action<string> authenticationFailedEvent;
    public static event Action<string> reloadDataForKeySucceededEvent;
    public static event Action<GPGScore> loadCurrentPlayerLeaderboardScoreSucceededEvent;
    public static event Action<string, string> loadCurrentPlayerLeaderboardScoreFailedEvent;

    internal static void AuthenticationSucceeded(string p) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(p); }
    internal static void AuthenticationFailed(string e) { if (authenticationFailedEvent != null) authenticationFailedEvent(e); }
    internal static void ReloadDataForKeySucceeded(string p) { if (reloadDataForKeySucceededEvent != null) reloadDataForKeySucceededEvent(p); }
    internal static void LoadScoreSucceeded(GPGScore s) { if (loadCurrentPlayerLeaderboardScoreSucceededEvent != null) loadCurrentPlayerLeaderboardScoreSucceededEvent(s); }
    internal static void LoadScoreFailed(string id, string e) { if (loadCurrentPlayerLeaderboardScoreFailedEvent != null) loadCurrentPlayerLeaderboardScoreFailedEvent(id, e); }
  }

  /// <summary>Sign-in, scores and achievements, kept in memory for this run.</summary>
  public static class PlayGameServices
  {
    public const string DataFile = "GameServices.csv";
    const string PlayerId = "local_player";
    static bool signedIn;
    static readonly List<GPGLeaderboardMetadata> leaderboards = new List<GPGLeaderboardMetadata>();
    static readonly List<GPGAchievementMetadata> achievements = new List<GPGAchievementMetadata>();
    static readonly Dictionary<string, GPGScore> bestScores = new Dictionary<string, GPGScore>();
    static readonly List<string> unlocked = new List<string>();

    /// <summary>No account is remembered here, so silent sign-in fails unless already signed in.</summary>
    public static void attemptSilentAuthentication()
    {
      if (signedIn) GPGManager.AuthenticationSucceeded(PlayerId);
      else GPGManager.AuthenticationFailed("silent sign-in failed: no signed-in account");
    }

    /// <summary>Signs in, reports it, then reloads the leaderboard and achievement metadata.</summary>
    public static void authenticate()
    {
      // Sign-in here never fails or waits: it needs no account, and its success and reload events
      // fire before authenticate returns, whereas the plugin's real sign-in goes through Google
      // Play and reports its result later.
      signedIn = true;
      Host.Log("PlayGameServices: signed in as " + PlayerId);
      GPGManager.AuthenticationSucceeded(PlayerId);
      LoadMetadata();
      GPGManager.ReloadDataForKeySucceeded("metadata");
    }

    public static bool isSignedIn() { return signedIn; }

    static void LoadMetadata()
    {
      leaderboards.Clear(); achievements.Clear();
      string path = Path.Combine(AppContext.BaseDirectory, DataFile);
      if (!File.Exists(path)) { Host.Log("PlayGameServices: data file not found: " + path); return; }
      foreach (string line in File.ReadAllLines(path).Skip(1))
      {
        string[] f = line.Split(',');
        if (f.Length < 3) continue;
        if (f[0] == "Leaderboard") leaderboards.Add(new GPGLeaderboardMetadata { leaderboardId = f[1], title = f[2] });
        else if (f[0] == "Achievement") achievements.Add(new GPGAchievementMetadata { achievementId = f[1], name = f[2] });
      }
    }

    public static List<GPGLeaderboardMetadata> getAllLeaderboardMetadata() { return new List<GPGLeaderboardMetadata>(leaderboards); }

    public static List<GPGAchievementMetadata> getAllAchievementMetadata() { return new List<GPGAchievementMetadata>(achievements); }

    static string Title(string leaderboardId)
    {
      GPGLeaderboardMetadata m = leaderboards.FirstOrDefault(l => l.leaderboardId == leaderboardId);
      return m == null ? null : m.title;
    }

    /// <summary>Keeps the best score submitted to each known leaderboard.</summary>
    public static void submitScore(string leaderboardId, long score, string scoreTag)
    {
      if (!signedIn || Title(leaderboardId) == null) { Host.Log("PlayGameServices: submitScore to " + leaderboardId + " refused"); return; }
      GPGScore best;
      if (!bestScores.TryGetValue(leaderboardId, out best) || score > best.value)
        bestScores[leaderboardId] = new GPGScore { leaderboardId = leaderboardId, value = score, scoreTag = scoreTag };
      Host.Log("PlayGameServices: submitted " + score + " to " + Title(leaderboardId) + " (best " + bestScores[leaderboardId].value + ")");
    }

    /// <summary>Answers with the kept best score of the leaderboard, or fails when there is none.</summary>
    public static void loadCurrentPlayerLeaderboardScore(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool friendsOnly)
    {
      // timeScope and friendsOnly are ignored: the one best score kept for this run answers every
      // scope, where Google Play keeps separate daily, weekly and all-time scores and can filter
      // by friends.
      GPGScore best;
      if (!signedIn) GPGManager.LoadScoreFailed(leaderboardId, "not signed in");
      else if (!bestScores.TryGetValue(leaderboardId, out best)) GPGManager.LoadScoreFailed(leaderboardId, "no score");
      else GPGManager.LoadScoreSucceeded(new GPGScore { leaderboardId = best.leaderboardId, value = best.value, scoreTag = best.scoreTag });
    }

    /// <summary>
    /// showsCompletionNotification is ignored; no notification is ever shown, only a log line is
    /// written.
    /// </summary>
    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
      if (!signedIn || !achievements.Any(a => a.achievementId == achievementId)) { Host.Log("PlayGameServices: unlock of " + achievementId + " refused"); return; }
      if (!unlocked.Contains(achievementId)) unlocked.Add(achievementId);
      Host.Log("PlayGameServices: achievement unlocked: " + achievements.First(a => a.achievementId == achievementId).name);
    }

    public static void showLeaderboard(string leaderboardId)
    {
      GPGScore best;
      string score = bestScores.TryGetValue(leaderboardId, out best) ? best.value.ToString() : "no score";
      Host.Log("PlayGameServices: showing leaderboard " + (Title(leaderboardId) ?? leaderboardId) + ": " + score);
    }

    public static void showAchievements()
    {
      Host.Log("PlayGameServices: showing achievements: " + string.Join(", ",
        achievements.Select(a => a.name + (unlocked.Contains(a.achievementId) ? " (unlocked)" : " (locked)"))));
    }

    /// <summary>Test only: the ids unlockAchievement has kept, in unlock order.</summary>
    public static IReadOnlyList<string> UnlockedAchievements { get { return unlocked; } }

    /// <summary>Test only: signs out and forgets the metadata, scores and unlocked achievements.</summary>
    public static void Reset()
    {
      signedIn = false;
      leaderboards.Clear(); achievements.Clear(); bestScores.Clear(); unlocked.Clear();
    }
  }
}
