using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh with its own save folder, through the example's scene builders.</summary>
public abstract class GameTest : IDisposable
{
  protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

  protected GameTest() { Host.Quiet = true; }

  /// <summary>Starts the program, optionally with settings saved before, and runs until the named scene is open.</summary>
  protected void StartIn(string scene, params (string key, object value)[] saved)
  {
    Game.Start(SaveFolder);
    foreach (var (key, value) in saved)
    {
      if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetString(key, (string)value);
    }
    if (saved.Length > 0) Game.Start(SaveFolder);
    Host.Run(1);
    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != scene)
    {
      UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
      Host.Run(1);
    }
    Assert.Equal(scene, UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
  }

  /// <summary>The road ahead clear of tanks and boxes (as when the camera has passed them), so energy moves only as a test expects.</summary>
  protected static void ClearAhead()
  {
    foreach (GasTank t in UnityEngine.Object.FindObjectsOfType<GasTank>()) t.gameObject.SetActive(false);
    foreach (DestinationBox b in UnityEngine.Object.FindObjectsOfType<DestinationBox>()) b.gameObject.SetActive(false);
  }

  protected static GameObject Find(string name) { return GameObject.Find(name) ?? throw new Xunit.Sdk.XunitException("no active object " + name); }
  protected static T Field<T>(object target, string field) { return (T)Host.GetField(target, field); }

  public void Dispose()
  {
    Host.Reset(SaveFolder);
    try { Directory.Delete(SaveFolder, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
  }
}
