/*
 * Tracks and shows the best distance for the active scene, stored in player preferences under the
 * scene's name. After the game-start event, a coroutine compares the current distance with the
 * best every 0.2 s and raises the best when it is passed. The first time a stored best is beaten,
 * it fires a one-time new-best event. The value is written back on the game-over screen event and
 * again on destroy.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;
using I2.Loc;

public class BestDistanceTravelled : MonoBehaviour
{
	TextMeshPro textMesh;
    float bestDistance;
    public static BestDistanceTravelled Instance;
    public delegate void DefaultAction();
    public static event DefaultAction OnNewBestDistance;

    public float BestDistance
    {
        get { return bestDistance; }
    }

    /// <summary>
    /// Starts true when no earlier best exists, so a first run never fires the new-best event;
    /// after that the event fires at most once per load.
    /// </summary>
    bool isNewBestScore;

    void OnEnable()
    {
        Player.OnStartGame += StartGameAction;
        UserInterfaceCamera.OnActivateGameOverScreen += FinalScore;
        LocalizationManager.OnLocalizeEvent += OnLocalize;
    }

    void OnDisable()
    {
        Player.OnStartGame -= StartGameAction;
        UserInterfaceCamera.OnActivateGameOverScreen -= FinalScore;
        LocalizationManager.OnLocalizeEvent -= OnLocalize;
    }

    void Start()
    {
        Instance = this;
        isNewBestScore = false;
        if(textMesh == null)
            textMesh = GetComponent<TextMeshPro>();
        bestDistance = PlayerPrefs.GetFloat(SceneManager.GetActiveScene().name, 0f);
        
        if(bestDistance <= 0f)
            isNewBestScore = true;

        // ToString("0.00") rounds to two places, so a best of 7.5 shows as the localized label
        // followed by "7.50m".
        textMesh.text = ScriptLocalization.Game_Over_Screen.Best_Distance_ + " " + bestDistance.ToString("0.00") + "m";
    }

    void OnLocalize()
    {
        // The localize event can arrive before Start has cached the text component.
        if(textMesh == null)
            textMesh = GetComponent<TextMeshPro>();
        
        textMesh.text = ScriptLocalization.Game_Over_Screen.Best_Distance_ + " " + bestDistance.ToString("0.00") + "m";
    }

    void StartGameAction()
    {
        StartCoroutine(UpdateText());
    }

    System.Collections.IEnumerator UpdateText()
    {
        // The first comparison happens one frame after the start event.
        yield return null;
        
        while(true)
        {
            if(bestDistance < CurrentDistance.Instance.Distance)
            {
                bestDistance = CurrentDistance.Instance.Distance;
                if(!isNewBestScore)
                {
                    isNewBestScore = true;
                    
                    if(OnNewBestDistance != null)
                        OnNewBestDistance();
                }
            }

            textMesh.text = ScriptLocalization.Game_Over_Screen.Best_Distance_ + " " + bestDistance.ToString("0.00") + "m";
            yield return new WaitForSeconds(0.2f);
        }
    }

    void FinalScore()
    {
        // bestDistance is set only from the stored value and when the current distance passes it,
        // so the stored best never falls.
        PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name, bestDistance);
    }

    void OnDestroy()
    {
        PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name, bestDistance);
    }
}
