// The host's part: starts the game in the first scene, feeds input as a player would and prints what the game shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public static class Game
{
  /// <summary>
  /// Counts the Host.Printed lines that State has already reported, so each State call lists only
  /// lines printed since the one before; Start sets it back to 0 for a new run.
  /// </summary>
  static int printedShown;

  /// <summary>A fresh start of the program: saved data in dataPath, the screen size, the scenes registered, the first scene loaded.</summary>
  public static void Start(string dataPath, int width = 1280, int height = 720)
  {
    Host.Reset(dataPath);
    Host.SetScreen(width, height);
    I2.Loc.LocalizationManager.Reset();
    Prime31.GoogleIAB.Reset();
    Prime31.PlayGameServices.Reset();
    printedShown = 0;
    // The scenes are registered before the first one is loaded.
    Scenes.Register();
    Host.LoadFirstScene();
  }

  /// <summary>The screen point where the camera that sees the object's layer shows it.</summary>
  public static Vector2 ScreenPoint(GameObject target)
  {
    // Objects on the UI layer are projected with the UICamera field of the first MenuInput found;
    // every other layer uses Camera.main.
    Camera cam = target.layer == SceneContext.UILayer
      ? UnityEngine.Object.FindObjectsOfType<MenuInput>().Select(m => (Camera)Host.GetField(m, "UICamera")).FirstOrDefault()
      : Camera.main;
    Collider c = target.GetComponent<Collider>();
    // Prefers the collider's bounds centre to the pivot, because Art.Box offsets centres upward: a
    // box made with cy 0.5 sits half a unit above its object's position.
    Vector3 v = cam.WorldToViewportPoint(c != null ? c.bounds.center : target.transform.position);
    // Viewport coordinates run 0..1, so they are scaled to pixels: v = (0.5, 0.25) on a 1280x720
    // screen gives (640, 180).
    return new Vector2(v.x * Screen.width, v.y * Screen.height);
  }

  /// <summary>A click on the named object's place on screen, then the frames in which the game reads it.</summary>
  public static bool Tap(string name)
  {
    // GameObject.Find only returns active objects, so a hidden or inactive target makes Tap return
    // false and Command print a message.
    GameObject go = GameObject.Find(name);
    if (go == null) return false;
    Host.Click(ScreenPoint(go));
    Host.Run(2);
    return true;
  }

  /// <summary>What the camera shows: the active objects with an enabled renderer inside its view, by name, counted;
  /// the parts of a copied prefab count as the copy.</summary>
  static string Shown(Camera cam)
  {
    // A box in viewport space: x and y from 0 to 1, and z (depth in front of the camera) from 0 to
    // 1000, so renderers behind the camera or farther than 1000 units are left out.
    var view = new Bounds(new Vector3(0.5f, 0.5f, 500f), new Vector3(1f, 1f, 1000f));
    // Each renderer is replaced by its nearest "(Clone)" ancestor, duplicates are dropped, and the
    // rest are grouped by name with "(Clone)" removed; three pooled hearts print as "Heart x3".
    return string.Join(", ", UnityEngine.Object.FindObjectsOfType<Renderer>().Where(r => r.enabled && view.Intersects(InViewport(cam, r.bounds)))
      .Select(r => Copy(r.transform) ?? r.transform).Distinct().GroupBy(t => t.name.Replace("(Clone)", ""))
      .Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
  }

  /// <summary>
  /// Walks up the parents until a name ends in "(Clone)"; it returns null when none does, and the
  /// caller then keeps the renderer's own transform.
  /// </summary>
  static Transform Copy(Transform t) { return t == null || t.name.EndsWith("(Clone)") ? t : Copy(t.parent); }

  static Bounds InViewport(Camera cam, Bounds b)
  {
    var v = new Bounds(cam.WorldToViewportPoint(b.min), Vector3.zero);
    // Projects the other seven corners: bit 1 of i picks max x, bit 2 max y, bit 4 max z, so i = 5
    // (binary 101) is (max.x, min.y, max.z); corner 0, the minimum, seeds the box.
    for (int i = 1; i < 8; i++) v.Encapsulate(cam.WorldToViewportPoint(new Vector3((i & 1) == 0 ? b.min.x : b.max.x, (i & 2) == 0 ? b.min.y : b.max.y, (i & 4) == 0 ? b.min.z : b.max.z)));
    return v;
  }

  /// <summary>
  /// Has side effects: it clears Audio.Log and advances printedShown, so calling it twice in a row
  /// shows no played or printed lines the second time.
  /// </summary>
  public static string State()
  {
    var s = new StringBuilder();
    s.AppendLine("scene: " + SceneManager.GetActiveScene().name + ", screen " + Screen.width + "x" + Screen.height);
    foreach (Camera cam in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
      s.AppendLine("camera " + cam.name + " (size " + cam.orthographicSize.ToString("0.00") + (cam.GetComponent<Grayscale>() is Grayscale g && g.enabled ? ", grayscale" : "") + ") shows: " + Shown(cam));
    if (GUI.LastLabel != null) s.AppendLine("gui label: " + GUI.LastLabel);
    foreach (string sound in Audio.Log) s.AppendLine("played: " + sound);
    Audio.Log.Clear();
    // Sources carrying AudioSourceInstance come from the pooled sound-effect prefab, so only the
    // other playing sources are listed as music.
    foreach (AudioSource music in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying && !a.GetComponent<AudioSourceInstance>()))
      s.AppendLine("music: " + music.clip.name + " vol " + music.volume.ToString("0.00"));
    foreach (TextMeshPro t in UnityEngine.Object.FindObjectsOfType<TextMeshPro>().Where(t => t.enabled))
      s.AppendLine("text " + t.gameObject.name + ": " + t.text);
    if (CurrentScore.Instance) s.AppendLine("score: " + CurrentScore.Instance.Score);
    if (CurrentDistance.Instance) s.AppendLine("distance: " + CurrentDistance.Instance.Distance.ToString("0.00"));
    EnergyBar bar = UnityEngine.Object.FindObjectOfType<EnergyBar>();
    // The bar's energy is a private Vector3 field, and only its x component is printed.
    if (bar) s.AppendLine("energy: " + ((Vector3)Host.GetField(bar, "energy")).x.ToString("0.00"));
    if (TotalHearts.Instance) s.AppendLine("hearts: " + TotalHearts.Instance.TotalHeartsValue);
    GameObject car = GameObject.FindGameObjectWithTag("Player");
    if (car) s.AppendLine("car: " + car.transform.position);
    foreach (DestinationBox box in UnityEngine.Object.FindObjectsOfType<DestinationBox>()) s.AppendLine("destination box: " + box.transform.position);
    s.AppendLine("saved: " + string.Join(", ", PlayerPrefs.All.Select(p => p.Key + "=" + p.Value)));
    foreach (string line in Host.Printed.Skip(printedShown)) s.AppendLine("printed: " + line);
    printedShown = Host.Printed.Count;
    return s.ToString();
  }

  /// <summary>One typed command; returns false on quit.</summary>
  public static bool Command(string line)
  {
    // Empty entries are dropped, so "  run   5 " becomes ["run", "5"].
    string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) return true;
    // The words after the command are joined again with single spaces, so names with spaces work:
    // "tap WallBoundary Left".
    string rest = string.Join(" ", w.Skip(1));
    try
    {
      switch (w[0])
      {
        case "run": Host.Run(w.Length > 1 ? int.Parse(w[1]) : 1); break;
        case "seconds": Host.RunSeconds(float.Parse(w[1])); break;
        // Key names are parsed ignoring case, so "space" gives KeyCode.Space.
        case "hold": Host.SetKey(Enum.Parse<KeyCode>(w[1], true), true); break;
        case "lift": Host.SetKey(Enum.Parse<KeyCode>(w[1], true), false); break;
        case "click": Host.Click(new Vector2(float.Parse(w[1]), float.Parse(w[2]))); Host.Run(2); break;
        case "release": Host.Release(new Vector2(float.Parse(w[1]), float.Parse(w[2]))); Host.Run(2); break;
        case "tap": if (!Tap(rest)) Console.WriteLine("no active object named '" + rest + "'"); break;
        case "touch":
          // A single finger, id 0, in its Began phase; "untouch" passes no touches, which clears
          // them.
          Host.SetTouches(new Touch { fingerId = 0, position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase = TouchPhase.Began });
          break;
        case "untouch": Host.SetTouches(); break;
        case "send":
          {
            // Splits only at the first dot, so "Player.ResetAnimation" gives the object "Player"
            // and the method "ResetAnimation".
            string[] parts = rest.Split('.', 2);
            GameObject go = GameObject.Find(parts[0]);
            if (go == null || parts.Length < 2) Console.WriteLine("usage: send OBJECT.Method (active object names only)");
            else go.SendMessage(parts[1]);
            break;
          }
        case "state": Console.Write(State()); break;
        case "quit": return false;
        default: Console.WriteLine("unknown command '" + w[0] + "' (run N, seconds S, hold KEY, lift KEY, click X Y, release X Y, tap NAME, touch X Y, untouch, send OBJECT.Method, state, quit)"); break;
      }
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
    {
      // Only parse and argument errors are reported here (a missing word gives IndexOutOfRange, a
      // bad number Format, a bad key name Argument); any other exception still propagates.
      Console.WriteLine("bad command '" + line.Trim() + "': " + e.Message);
    }
    return true;
  }
}
