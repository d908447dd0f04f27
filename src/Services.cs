using UnityEngine;

/// <summary>
/// Keeps the first Services object across scene loads and destroys any later copies.
/// </summary>
public class Services : MonoBehaviour
{
  static Services Singleton;

  void Awake()
  {
    // Ensure there is only one "Services" object potentially among each scene
    if (Singleton != null)
    {
      Destroy(gameObject);
      return;
    } // if
    else
    {
      Singleton = this;
      DontDestroyOnLoad(gameObject);
    } // else
  } // Awake()

}
