// Stands in for Unity Standard Assets: UnityStandardAssets.ImageEffects.Grayscale and UnityStandardAssets.Cameras.AutoCam.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
  /// <summary>The grayscale image effect: it only renders while enabled (Behaviour.enabled).</summary>
  public class Grayscale : MonoBehaviour { }
}

namespace UnityStandardAssets.Cameras
{
  /// <summary>The following camera rig; records each ClampRotation request.</summary>
  public class AutoCam : MonoBehaviour
  {
    public int clampRotationCount;
    public bool rotationClamped { get { return clampRotationCount > 0; } }
    public void ClampRotation() { clampRotationCount++; }
  }
}
