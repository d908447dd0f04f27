/*
 * Loads the scene named by the saved CurrentCharacter preference, defaulting to "Delivery Dude".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
  void Awake()
  {
    SceneManager.LoadScene(PlayerPrefs.GetString("CurrentCharacter", "Delivery Dude"));
  }
}
