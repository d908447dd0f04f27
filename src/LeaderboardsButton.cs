/*
 * Opens the leaderboard for the active scene through the shared singleton.
 */
using UnityEngine;

public class LeaderboardsButton : MonoBehaviour
{
    private void ButtonPress()
    {
        LeaderboardsAndAchievements.Instance.ShowLeaderboard();
    }
}
