using UnityEngine;

/// <summary>
/// A persistent singleton that caps the frame rate at 60 and scales large screens down.
/// </summary>
public class ScreenResolution : MonoBehaviour
{
  static ScreenResolution Singleton;

  void Awake()
  {
    // Ensure only one instance of this object across the game
    if (Singleton != null)
    {
      Destroy(gameObject);
      return;
    } // if
    else
    {
      Singleton = this;
      // DontDestroyOnLoad works only on root objects, so a child instance is kept just for its own
      // scene.
      if (transform.parent == null)
        DontDestroyOnLoad(gameObject);
    } // else

    //Cap the frame rate
    Application.targetFrameRate = 60;

    // Downscale the resolution to speed up the game
    if (Screen.width > 1280)
    {
      // For example, 1920 by 1080 becomes 1280 by 720.
      int scaledWidth = Mathf.RoundToInt(Screen.width / 1.5f);
      int scaledHeight = Mathf.RoundToInt(Screen.height / 1.5f);
      Screen.SetResolution(scaledWidth, scaledHeight, true);
    } // if

  } // Awake()

}
