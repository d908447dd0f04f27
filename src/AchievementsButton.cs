/*
 * Forwards a button press to the shared leaderboard singleton so it shows achievements.
 */
using UnityEngine;

public class AchievementsButton : MonoBehaviour
{
    void ButtonPress()
    {
        LeaderboardsAndAchievements.Instance.ShowAchievements();
    }
}
