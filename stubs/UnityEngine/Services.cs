// Stands in for Unity's Time, Input, Screen, Application, PlayerPrefs (kept in a file), Debug and SceneManagement.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public static class Time
  {
    public static float time, deltaTime, unscaledDeltaTime, unscaledTime, smoothDeltaTime, timeScale = 1f, fixedDeltaTime = 0.02f;
    public static int frameCount;
    /// <summary>
    /// This equals unscaledTime, where Unity gives the real time elapsed since startup.
    /// </summary>
    public static float realtimeSinceStartup { get { return unscaledTime; } }
    /// <summary>
    /// This equals time, where Unity restarts it from zero when a scene loads.
    /// </summary>
    public static float timeSinceLevelLoad { get { return time; } }
  }

  public enum KeyCode { None, A, D, W, S, Space, Escape, Return, LeftArrow, RightArrow, UpArrow, DownArrow }
  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
  public struct Touch
  {
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public TouchPhase phase { get; set; }
  }

  public static class Input
  {
    internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    internal static int clickFrame = -1, releaseFrame = -1;
    public static Vector3 mousePosition { get; internal set; }
    public static Touch[] touches { get; internal set; } = new Touch[0];
    public static int touchCount { get { return touches.Length; } }
    public static bool GetKey(KeyCode key) { return keys.Contains(key); }
    /// <summary>
    /// Only button 0 ever reports, unlike Unity, which also reports buttons 1 and 2.
    /// </summary>
    public static bool GetMouseButtonDown(int button) { return button == 0 && clickFrame == Time.frameCount; }
    public static bool GetMouseButtonUp(int button) { return button == 0 && releaseFrame == Time.frameCount; }
  }

  public static class Screen
  {
    public static int width { get; internal set; } = 1280;
    public static int height { get; internal set; } = 720;
    public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
  }

  public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

  public static class Application
  {
    internal static readonly List<string> urls = new List<string>();
    public static int targetFrameRate { get; set; } = -1;
    public static bool isPlaying { get { return true; } }
    /// <summary>
    /// This always gives Android, and isPlaying always gives true, whatever the real platform.
    /// </summary>
    public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
    public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-data");
    public static string LastOpenedURL { get { return urls.LastOrDefault(); } }
    public static void OpenURL(string url) { urls.Add(url); Host.Log("OpenURL " + url); }
  }

  /// <summary>Saved settings, kept as lines "key\ttype\tvalue" in a file under persistentDataPath.</summary>
  public static class PlayerPrefs
  {
    static readonly Dictionary<string, object> values = new Dictionary<string, object>();
    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

    internal static void Load()
    {
      values.Clear();
      if (!File.Exists(FilePath)) return;
      foreach (string line in File.ReadAllLines(FilePath))
      {
        string[] p = line.Split('\t');
        if (p.Length < 3) continue;
        values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2]) : (object)string.Join("\t", p.Skip(2));
      }
    }

    public static void Save()
    {
      Directory.CreateDirectory(Application.persistentDataPath);
      File.WriteAllLines(FilePath, values.Select(v => v.Key + "\t" + (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Value));
    }

    /// <summary>
    /// Every set writes the file at once, where Unity keeps changes in memory until Save or quit.
    /// </summary>
    static void Set(string key, object value) { values[key] = value; Save(); }
    public static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }
    public static void SetInt(string key, int value) { Set(key, value); }
    public static void SetFloat(string key, float value) { Set(key, value); }
    public static void SetString(string key, string value) { Set(key, value); }
    public static int GetInt(string key) { return GetInt(key, 0); }
    public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
    public static float GetFloat(string key) { return GetFloat(key, 0f); }
    public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
    public static string GetString(string key) { return GetString(key, ""); }
    public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
  }

  public static class Debug
  {
    public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
    public static void LogError(object message) { Host.Log("Error: " + message); }
    public static void LogException(Exception e) { Host.Log("Exception: " + e); }
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
  }

  public class AsyncOperation : YieldInstruction
  {
    internal readonly int scene;
    public float progress { get; private set; }
    public bool isDone { get; private set; }
    public bool allowSceneActivation { get; set; } = true;
    internal AsyncOperation(int scene) { this.scene = scene; }

    /// <summary>Progress rises over a few frames to 0.9, then the scene loads at the end of the frame.</summary>
    internal void Tick()
    {
      if (progress < 0.9f) { progress = Mathf.Min(0.9f, progress + 0.3f); return; }
      if (!allowSceneActivation) return;
      Host.pendingAsync = null;
      Host.pendingScene = scene;
      progress = 1f;
      isDone = true;
    }
  }
}

namespace UnityEngine.SceneManagement
{
  public enum LoadSceneMode { Single, Additive }

  public struct Scene
  {
    public string name { get; }
    public int buildIndex { get; }
    internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
  }

  public static class SceneManager
  {
    internal static Scene active = new Scene("", -1);
    public static Scene GetActiveScene() { return active; }
    public static void LoadScene(int sceneBuildIndex) { Queue(sceneBuildIndex, sceneBuildIndex.ToString()); }
    public static void LoadScene(string sceneName) { Queue(Host.SceneIndex(sceneName), sceneName); }
    /// <summary>
    /// The mode is ignored, so an Additive load is queued the same as a Single one, unlike Unity,
    /// which adds the scene to those already open.
    /// </summary>
    public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
    public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { LoadScene(sceneBuildIndex); }
    public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(Host.SceneIndex(sceneName)); }
    public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
    public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
    {
      if (Host.SceneName(sceneBuildIndex) == null) { Debug.LogError("Scene " + sceneBuildIndex + " couldn't be loaded: not in the build"); return null; }
      return Host.pendingAsync = new AsyncOperation(sceneBuildIndex);
    }

    static void Queue(int index, string label)
    {
      if (Host.SceneName(index) == null) { Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings"); return; }
      Host.pendingScene = index;
    }
  }
}
