// Stands in for TextMesh Pro (namespace TMPro): the TextMeshPro text component, TMP_FontAsset and TextContainer.
using UnityEngine;

namespace TMPro
{
  /// <summary>A font asset: only its name is kept.</summary>
  public class TMP_FontAsset : Object
  {
    public TMP_FontAsset() { name = "New Font Asset"; }
    public TMP_FontAsset(string name) { this.name = name; }
  }

  /// <summary>The 3D text component: keeps the text, colour, font and size it is given.</summary>
  public class TextMeshPro : MonoBehaviour
  {
    public string text = "";
    public Color color = Color.white;
    public TMP_FontAsset font;
    public float fontSize = 36f;
  }

  /// <summary>The rectangle a TextMeshPro lays its text out in.</summary>
  public class TextContainer : MonoBehaviour
  {
    public float height = 5f;
  }
}
