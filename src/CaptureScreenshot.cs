using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Screenshots the moment the player runs out, shows it on this renderer, and slides it in with the
/// game-over screen.
/// </summary>
public class CaptureScreenshot : MonoBehaviour
{
  public delegate void DefaultScreenshotAction();
  public delegate void CaptureScreenshotAction(string imagePath, Texture2D tex);
  public static DefaultScreenshotAction OnCaptureScreenshot;
  public static CaptureScreenshotAction OnCaptureScreenshotShareButton;

  Vector3 destinationPosition;

  [SerializeField]
  Transform MainMenu;

  void OnEnable()
  {
    EnergyBar.OnEnergyDepleted += CaptureTheMoment;
    EnergyBar.OnCrashDepleted += CaptureTheMoment;
    UserInterfaceCamera.OnActivateGameOverScreen += TransitionIn;
  } // OnEnable()

  void OnDisable()
  {
    EnergyBar.OnEnergyDepleted -= CaptureTheMoment;
    EnergyBar.OnCrashDepleted -= CaptureTheMoment;
    UserInterfaceCamera.OnActivateGameOverScreen -= TransitionIn;
  } // OnDisable()

  void CaptureTheMoment()
  {
    StartCoroutine(SaveScreenshotToSDCard());
  } // CaptureTheMoment()

  void GetScreenshotCallback(Texture2D texture)
  {
    // A new material instance is made on each call through Renderer.material.
    texture.anisoLevel = 4;
    texture.wrapMode = TextureWrapMode.Clamp;
    texture.filterMode = FilterMode.Bilinear;
    Renderer rend = GetComponent<Renderer>();
    rend.material.mainTexture = texture;
    float screenRatio = (float)Screen.height / Screen.width;
    // The screenshot is scaled on x by height over width, then shifted by 0.215.
    rend.material.mainTextureScale = new Vector2(screenRatio, 1f);
    rend.material.mainTextureOffset = new Vector2(0.215f, 0f);
  } // GetScreenshotCallback()

  IEnumerator SaveScreenshotToSDCard()
  {
    // ReadPixels has to wait for the end of the frame so the frame is fully drawn.
    yield return new WaitForEndOfFrame();

    Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
    tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
    tex.Apply();

    GetScreenshotCallback(tex);

    // Only the path is built here; nothing is written to it in this method.
    string path = Path.Combine(Application.persistentDataPath, "GoGoFast.png");

    // Call back for the share button
    if (OnCaptureScreenshotShareButton != null)
      OnCaptureScreenshotShareButton(path, tex);

    if (OnCaptureScreenshot != null)
      OnCaptureScreenshot();
  } // SaveScreenshotToSDCard()

  /// <summary>
  /// TransitionIn is called when the game over screen appears
  /// </summary>
  void TransitionIn()
  {
    // Parent to the game over ui so it moves with in
    transform.parent = MainMenu;

    // The X and Z values are static, while the y value needs to be dynamic
    destinationPosition = new Vector3(-5f, -2f, -0.2f);
    StartCoroutine(TransitionToDestination());
  } // TransitionIn()

  /// <summary>
  /// Its activity list is never used, and this file does not call it.
  /// </summary>
  void TransitionOut(List<string> activityTypes)
  {
    // The X and Z values are static, while the y value needs to be dynamic
    destinationPosition = new Vector3(-5f, -10f, -0.2f);
    StartCoroutine(TransitionToDestination());
  } // TransitionOut()

  IEnumerator TransitionToDestination()
  {
    yield return new WaitForSeconds(1f);

    //Store the position values
    Vector3 localPosition = transform.localPosition;

    // Calculate the direction to the destination
    Vector3 direction = destinationPosition - localPosition;

    // Until the distance from the destination is small enough
    while (direction.sqrMagnitude > 0.01f)
    {
      // Update the position incementally
      localPosition += direction * Time.fixedDeltaTime * 5f;

      // Calculate the new direction
      direction = destinationPosition - localPosition;

      // Reset the transform position to the latest value
      transform.localPosition = localPosition;

      // Wait until the physics tick for the next update
      yield return new WaitForFixedUpdate();

    } // while

    // Set the final position
    transform.localPosition = destinationPosition;

  } // TransitionToDestination()

}
