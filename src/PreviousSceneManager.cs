using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Raises OnReplayLevel when a loaded scene has the same build index as the one that was active
/// when the game last started.
/// </summary>
public class PreviousSceneManager : MonoBehaviour
{
  public delegate void DefaultAction();
  public static event DefaultAction OnReplayLevel;

  /// <summary>
  /// The starting value of -1 matches no build index, so the first load never counts as a replay.
  /// </summary>
  int previousScene = -1;

  void OnEnable()
  {
    // Get the value of which scene they are on when the game starts
    Player.OnStartGame += SetPreviousScene;
  } // OnEnable()

  void OnDisable()
  {
    Player.OnStartGame -= SetPreviousScene;
  } // OnDisable()

  void SetPreviousScene()
  {
    previousScene = SceneManager.GetActiveScene().buildIndex;
  } // SetPreviousScene()

  /// <summary>
  /// Calls the method every time a new level is loaded.
  /// </summary>
  /// <param name="level">Level Number</param>
  void OnLevelWasLoaded(int level)
  {
    // Set the time scale to one so the levels load normally
    Time.timeScale = 1f;

    // If they are on the same level, invoke the ReplayAction
    if (previousScene == level)
    {
      if (OnReplayLevel != null)
        OnReplayLevel();
    } // if

    // Set the new level as the previous scene
    previousScene = level;

  } // OnLevelWasLoaded()

}
