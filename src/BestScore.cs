/*
 * Counts deliveries in the current run and keeps the scene's best count in player preferences,
 * keyed by scene name. Destination, robber-hit and trick events each count as one delivery. When
 * the count first passes a stored best, a one-time new-best event fires. The best is saved when
 * either energy-depletion event fires and on destroy.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class BestScore : MonoBehaviour
{
    private int deliveries;
    private int bestScore;
    public static BestScore Instance;
    bool isNewBestScore;
    public delegate void DefaultAction();
    public static event DefaultAction OnNewBestScore;

    public int BestScoreValue
    {
        get { return bestScore; }
    }

    void Awake()
    {
        Instance = this;
        isNewBestScore = false;
        bestScore = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name, 0);

        // With no stored best, the flag starts set, so a first-ever run raises no new-best event.
        if(bestScore == 0)
            isNewBestScore = true;
    }

    void OnEnable()
    {
        DestinationBox.OnDestinationReached += DestinationReached;
        Robbers.OnRobberHit += DestinationReached;
        SlickSkater.OnTrickPerformed += DestinationReached;
        EnergyBar.OnCrashDepleted += FinalScore;
        EnergyBar.OnEnergyDepleted += FinalScore;
    }

    void OnDisable()
    {
        DestinationBox.OnDestinationReached -= DestinationReached;
        Robbers.OnRobberHit -= DestinationReached;
        SlickSkater.OnTrickPerformed -= DestinationReached;
        EnergyBar.OnCrashDepleted -= FinalScore;
        EnergyBar.OnEnergyDepleted -= FinalScore;   
    }

    void DestinationReached()
    {
        // The position is never read, so this overload just forwards a zero vector.
        DestinationReached(Vector3.zero);
    }

    void DestinationReached(Vector3 position)
    {
        deliveries++;
        // Example: with a stored best of 3, the fourth delivery sets the best to 4 and fires the
        // event once; later deliveries only raise the best.
        if(deliveries > bestScore)
        {
            bestScore = deliveries;
            if(!isNewBestScore)
            {
                isNewBestScore = true;
                
                if(OnNewBestScore != null)
                    OnNewBestScore();
            }
        }
    }

    void FinalScore()
    {
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, bestScore);
    }

    void OnDestroy()
    {
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, bestScore);
    }
}
