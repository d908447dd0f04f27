// Stands in for what Unity renders or plays: cameras, renderers and materials, meshes, textures, the immediate
// GUI, particle systems, animators (with host-attached animation events) and audio sources and clips.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public enum TextureFormat { RGB24, RGBA32 }
  public enum TextureWrapMode { Repeat, Clamp }
  public enum FilterMode { Point, Bilinear, Trilinear }
  public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

  public class Camera : Behaviour
  {
    public float orthographicSize { get; set; } = 5f;
    public bool orthographic { get; set; } = true;
    public float fieldOfView { get; set; } = 60f;
    public float aspect { get { return (float)Screen.width / Screen.height; } }
    public static Camera main
    {
      get { return Host.LiveComponents.OfType<Camera>().FirstOrDefault(c => c.enabled && !c.destroyed && c.CompareTag("MainCamera")); }
    }
    /// <summary>Orthographic: the ray starts on the camera plane under the screen point and runs along forward.</summary>
    public Ray ScreenPointToRay(Vector3 p)
    {
      // Every camera is treated as orthographic, with orthographic and fieldOfView ignored, unlike
      // Unity, which casts perspective rays for perspective cameras.
      float vx = p.x / Screen.width - 0.5f, vy = p.y / Screen.height - 0.5f;
      Vector3 origin = transform.position + transform.right * (vx * 2f * orthographicSize * aspect) + transform.up * (vy * 2f * orthographicSize);
      return new Ray(origin, transform.forward);
    }
    public Vector3 WorldToViewportPoint(Vector3 p)
    {
      Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
      return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
    }
  }

  public class Texture : Object
  {
    public int width { get; protected set; }
    public int height { get; protected set; }
    public TextureWrapMode wrapMode { get; set; }
    public FilterMode filterMode { get; set; }
    public int anisoLevel { get; set; }
  }

  public class Texture2D : Texture
  {
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
    /// <summary>
    /// The format and mipChain arguments are ignored, unlike Unity, which uses them.
    /// </summary>
    public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
    /// <summary>
    /// This is empty, so nothing is read into the texture, unlike Unity, which copies screen pixels
    /// into it.
    /// </summary>
    public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
    public void Apply() { }
  }

  public class Material : Object
  {
    public Color color { get; set; } = Color.white;
    public Texture mainTexture { get; set; }
    public Vector2 mainTextureScale { get; set; } = new Vector2(1f, 1f);
    public Vector2 mainTextureOffset { get; set; }
    public Material(string name) { this.name = name; }
    public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; mainTextureScale = source.mainTextureScale; mainTextureOffset = source.mainTextureOffset; }
  }

  public class Mesh : Object
  {
    public Bounds bounds { get; set; }
    public Mesh() { bounds = new Bounds(Vector3.zero, Vector3.one); }
  }

  public class MeshFilter : Component
  {
    public Mesh sharedMesh { get; set; }
    public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
  }

  public class Renderer : Component
  {
    Material shared, own;
    public bool enabled { get; set; } = true;
    /// <summary>
    /// This only checks enabled and active, where Unity reports whether any camera sees the
    /// renderer.
    /// </summary>
    public bool isVisible { get { return enabled && owner.activeInHierarchy; } }
    public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
    /// <summary>The renderer's own copy of its shared material, made on first read.</summary>
    public Material material
    {
      get { if (own == null && shared != null) { own = new Material(shared) { name = shared.name + " (Instance)" }; shared = own; } return own; }
      set { shared = value; own = value; }
    }
    /// <summary>
    /// Only one material is kept, unlike Unity's arrays holding all of the renderer's materials.
    /// </summary>
    public Material[] materials { get { return new[] { material }; } set { material = value.FirstOrDefault(); } }
    public Material[] sharedMaterials { get { return new[] { shared }; } set { sharedMaterial = value.FirstOrDefault(); } }
    public Bounds bounds
    {
      get
      {
        MeshFilter f = GetComponent<MeshFilter>();
        Bounds b = f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
        Vector3 s = transform.lossyScale;
        return new Bounds(transform.position + transform.rotation * Vector3.Scale(s, b.center), Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), b.size));
      }
    }
    internal override void ResetCopy() { base.ResetCopy(); own = null; }
  }

  public class MeshRenderer : Renderer { }
  public class SkinnedMeshRenderer : Renderer { }

  public class GUIStyleState { public Color textColor { get; set; } }
  public class GUIStyle
  {
    public TextAnchor alignment { get; set; }
    public int fontSize { get; set; }
    public GUIStyleState normal { get; } = new GUIStyleState();
  }
  public static class GUI
  {
    public static string LastLabel { get; private set; }
    /// <summary>
    /// This draws nothing and only records the text.
    /// </summary>
    public static void Label(Rect position, string text, GUIStyle style) { LastLabel = text; }
  }

  public class ParticleSystem : Component
  {
    bool playing;
    float stopAt;
    public float duration { get; set; } = 1f;
    public bool loop { get; set; }
    public Color startColor { get; set; } = Color.white;
    public bool isPlaying { get { return playing && (loop || Time.time < stopAt); } }
    public void Play() { playing = true; stopAt = Time.time + duration; }
    public void Stop() { playing = false; }
  }

  /// <summary>Keeps its parameters; the host attaches animation events to triggers, sent to the object like clip events.</summary>
  public class Animator : Behaviour
  {
    readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
    readonly List<(string trigger, string method, float delay)> events = new List<(string, string, float)>();
    public float speed { get; set; } = 1f;

    public void AddEvent(string trigger, string method, float delay) { events.Add((trigger, method, delay)); }
    public void SetTrigger(string name)
    {
      // The trigger is never cleared, unlike Unity, which resets it once a transition consumes it.
      // There is no state machine behind the parameters.
      parameters[name] = true;
      if (!enabled) return;
      foreach (var e in events.Where(e => e.trigger == name))
        Host.animationEvents.Add(new Host.Timer(this, e.method, Time.time + e.delay, -1f));
    }
    /// <summary>An integer leaving 0 enters its state, whose clip events (attached under the parameter's name) then run.</summary>
    public void SetInteger(string name, int value)
    {
      bool enters = GetInteger(name) == 0 && value != 0;
      parameters[name] = value;
      if (enters && enabled)
        foreach (var e in events.Where(e => e.trigger == name))
          Host.animationEvents.Add(new Host.Timer(this, e.method, Time.time + e.delay, -1f));
    }
    public void SetFloat(string name, float value) { parameters[name] = value; }
    public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
    public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
    public bool IsSet(string trigger) { return parameters.ContainsKey(trigger); }
  }

  public class AudioClip : Object
  {
    public float length { get; set; }
    public AudioClip(string name, float length) { this.name = name; this.length = length; }
  }

  /// <summary>Play makes isPlaying true for the clip's length (divided by the pitch), in unscaled time.</summary>
  public class AudioSource : Behaviour
  {
    float endTime = -1f;
    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public float pitch { get; set; } = 1f;
    public bool loop { get; set; }
    public bool isPlaying { get { return endTime >= 0f && (loop || Time.unscaledTime < endTime); } }
    public void Play()
    {
      endTime = Time.unscaledTime + (clip == null ? 0f : clip.length / Mathf.Max(0.01f, Mathf.Abs(pitch)));
      Audio.Played(this);
    }
    public void Stop() { endTime = -1f; }
  }

  /// <summary>What the audio stand-in has played, for the host's printout.</summary>
  public static class Audio
  {
    public static readonly List<string> Log = new List<string>();
    internal static void Played(AudioSource s) { Log.Add((s.clip == null ? "(no clip)" : s.clip.name) + " vol " + s.volume.ToString("0.00")); if (Log.Count > 200) Log.RemoveAt(0); }
    internal static void Reset() { Log.Clear(); }
  }
}

namespace UnityEngine
{
  public class AudioListener : Behaviour
  {
    public static float volume { get; set; } = 1f;
  }
}
