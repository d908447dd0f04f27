/*
 * Keeps this run's score, adding one for each destination reached, robber hit or trick, and
 * reports an achievement index at the moment the score lands on set counts.
 */
using UnityEngine;

public class CurrentScore : MonoBehaviour
{
	public static CurrentScore Instance;
	
	int score;
	public int Score { get { return score;} }

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		DestinationBox.OnDestinationReached += DestinationReached;
		Robbers.OnRobberHit += DestinationReached;
		SlickSkater.OnTrickPerformed += DestinationReached;
	}
	
	void OnDisable()
	{
		DestinationBox.OnDestinationReached -= DestinationReached;
		Robbers.OnRobberHit -= DestinationReached;
		SlickSkater.OnTrickPerformed -= DestinationReached;
	}
	
	/// <summary>
	/// Serves events whose handler takes no position; it forwards Vector3.zero, since the count
	/// ignores the position.
	/// </summary>
	void DestinationReached()
	{
		DestinationReached(Vector3.zero);
	}
	
	void DestinationReached(Vector3 position)
	{
		score++;

		// Equality checks work because score only rises by one, so each threshold fires once per
		// instance; the fifth point, for example, reports index 1.
		if(score==1)
		{
			LeaderboardsAndAchievements.Instance.ReportAchievements(0, 100);
		}

		if(score==5)
		{
			LeaderboardsAndAchievements.Instance.ReportAchievements(1, 100);
		}

		if(score==10)
		{
			LeaderboardsAndAchievements.Instance.ReportAchievements(2, 100);
		}

		if(score==20)
		{
			LeaderboardsAndAchievements.Instance.ReportAchievements(3, 100);
		}

		if(score==30)
		{
			LeaderboardsAndAchievements.Instance.ReportAchievements(4, 100);
		}

		if(score==40)
		{
			LeaderboardsAndAchievements.Instance.ReportAchievements(5, 100);
		}

		if(score==50)
		{
			LeaderboardsAndAchievements.Instance.ReportAchievements(6, 100);
		}
	}
}
