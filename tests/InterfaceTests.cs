/*
 * Checks the menu interface of the Delivery Dude scene by tapping named objects and then reading
 * panel positions, label texts, saved PlayerPrefs and the host's logs. Open taps and waits for a
 * panel to slide. Release takes a language button's SetLanguage component off, so only the
 * press-and-release route is left. A shown panel sits at local (0,0,10), while the credits and
 * language screens show at z 9. StartIn with saved pairs relaunches with those settings, so
 * behaviour at load can be checked.
 */
using System.Linq;
using I2.Loc;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The interface of a character scene: menu panels, settings, language, credits, camera sizes and services buttons.</summary>
public class InterfaceTests : GameTest
{
  static Vector3 At(string panel) { return Find(panel).transform.localPosition; }
  static string Text(string name) { return Find(name).GetComponent<TextMeshPro>().text; }
  /// <summary>
  /// The failure message names the object that could not be tapped.
  /// </summary>
  static void Press(string name) { Assert.True(Game.Tap(name), name); }
  /// <summary>
  /// Half a second lets the panel slide finish before positions are read.
  /// </summary>
  static void Open(string name) { Press(name); Host.RunSeconds(0.5f); }
  static void Release(string name)
  {
    // Destroy takes effect at the end of a frame, so one frame runs before the press.
    Object.Destroy(Find(name).GetComponent<SetLanguage>());
    Host.Run(1);
    Press(name);
    // Releasing at the pointer's own position completes a click on the button.
    Host.Release(Input.mousePosition);
    Host.Run(2);
  }
  static readonly Vector3 Shown = new Vector3(0f, 0f, 10f);

  [Fact]
  public void MenuButtonsSlideThePanelsAndEachClosesTheOthers()
  {
    StartIn("Delivery Dude");
    Assert.Equal(Shown, At("Main Menu"));
    Assert.NotEqual(Shown, At("Settings Menu"));
    Open("Settings Button");
    Assert.NotEqual(Shown, At("Main Menu"));
    Assert.Equal(Shown, At("Settings Menu"));
    Open("Credits Button");
    // Credits opens at z 9 and leaves the instructions panel hidden.
    Assert.Equal(new Vector3(0f, 0f, 9f), At("Credits Screen"));
    Assert.NotEqual(Shown, At("Instructions Menu"));
    Open("Language Button");
    Assert.Equal(new Vector3(0f, 0f, 9f), At("Language Screen"));
    Assert.NotEqual(new Vector3(0f, 0f, 9f), At("Credits Screen"));
    Assert.NotEqual(Shown, At("Instructions Menu"));
    // Pressing Settings a second time goes back to the main menu and instructions, and the
    // language screen closes.
    Open("Settings Button");
    Assert.Equal(Shown, At("Main Menu"));
    Assert.Equal(Shown, At("Instructions Menu"));
    Assert.NotEqual(Shown, At("Settings Menu"));
    Assert.NotEqual(new Vector3(0f, 0f, 9f), At("Language Screen"));
    Assert.DoesNotContain(Host.Printed, l => l.StartsWith("Error") || l.StartsWith("Exception"));
  }

  [Fact]
  public void MusicButtonSavesTheSettingRelabelsAndMutesTheDJ()
  {
    StartIn("Delivery Dude");
    Open("Settings Button");
    Assert.Equal("Music On", Text("Music Label"));
    Press("Music Button");
    // Each GetInt default is the opposite of the expected value, so a missing key fails the check.
    Assert.Equal(0, PlayerPrefs.GetInt("IsMusicOn", 1));
    Assert.Equal("Music Off", Text("Music Label"));
    Assert.Equal(0f, SpinMasterDJ.Instance.Intro.volume);
    Press("Music Button");
    Assert.Equal(1, PlayerPrefs.GetInt("IsMusicOn", 0));
    Assert.Equal("Music On", Text("Music Label"));
    Assert.Equal(1f, SpinMasterDJ.Instance.Intro.volume);
  }

  [Fact]
  public void MusicSavedOffStartsMutedAndLabelledOff()
  {
    // With music saved off, the label and the DJ's volume read as off after load.
    StartIn("Delivery Dude", ("IsMusicOn", 0));
    Host.Run(2);
    Assert.Equal("Music Off", Text("Music Label"));
    Assert.Equal(0f, SpinMasterDJ.Instance.Intro.volume);
  }

  [Fact]
  public void SoundEffectsButtonSavesTheSettingAndEffectsPlayOnlyWhileOn()
  {
    StartIn("Delivery Dude");
    AudioClip clip = Art.Clip("Test Effect");
    Open("Settings Button");
    Press("Sound Effects Button");
    Assert.Equal(0, PlayerPrefs.GetInt("SoundEffects", 1));
    // The button's off state shows as a material swap.
    Assert.Equal("Sound Effects Off", Find("Sound Effects Button").GetComponent<Renderer>().sharedMaterial.name);
    // While effects are off, a clip passed to the manager leaves no entry in Audio.Log.
    AudioManager.Instance.PlayAudioClip(clip, 1f, 1f);
    Assert.DoesNotContain(Audio.Log, l => l.StartsWith("Test Effect"));
    Press("Sound Effects Button");
    Assert.Equal(1, PlayerPrefs.GetInt("SoundEffects", 0));
    AudioManager.Instance.PlayAudioClip(clip, 1f, 1f);
    Assert.Contains(Audio.Log, l => l.StartsWith("Test Effect"));
  }

  [Fact]
  public void LanguageChoicesChangeTheLanguageAndEveryLocalizedTextFollows()
  {
    StartIn("Delivery Dude");
    Assert.Equal("You are Red", Text("Player Color Text"));
    Open("Settings Button");
    Open("Language Button");
    Press("French Button");
    Assert.Equal("French", LocalizationManager.CurrentLanguage);
    Assert.Equal("Musique activée", Text("Music Label"));
    Assert.Equal("Vous êtes Rouge", Text("Player Color Text"));
    // Texts on hidden panels, such as the game-over count, follow the language too, and so does
    // the font.
    Assert.Equal("Livraisons : 0", Text("Game Over Deliveries"));
    Assert.Equal("DamniGoGo", Find("Music Label").GetComponent<TextMeshPro>().font.name);

    // With the tap path taken off, dfSetLanguage answers the press and release that SimpleButton turns into OnClick.
    Release("Russian Button");
    Assert.Equal("Russian", LocalizationManager.CurrentLanguage);
    Assert.Equal("Russian", Find("Music Label").GetComponent<TextMeshPro>().font.name);
    // Each language sets its own text container height: 4.5 for Russian, 4 for Japanese, 6.5 for
    // German.
    Assert.Equal(4.5f, Find("Player Color Text").GetComponent<TextContainer>().height);
    Release("Japanese Button");
    Assert.Equal("Japanese", Find("Player Color Text").GetComponent<TextMeshPro>().font.name);
    Assert.Equal(4f, Find("Player Color Text").GetComponent<TextContainer>().height);

    // The kit's language cycler, when switched on, moves to the next language every 3 s.
    Find("Language Screen").GetComponent<ToggleLanguage>().enabled = true;
    Host.RunSeconds(3.1f);
    Assert.Equal("Korean", LocalizationManager.CurrentLanguage);
    Assert.Equal("Korean", Find("Music Label").GetComponent<TextMeshPro>().font.name);
  }

  [Fact]
  public void TheSavedLanguageLocalizesTheSceneAtLoad()
  {
    StartIn("Delivery Dude", ("I2 Language", "German"));
    Assert.Equal("Du bist Rot", Text("Player Color Text"));
    Assert.Equal(6.5f, Find("Player Color Text").GetComponent<TextContainer>().height);
  }

  [Fact]
  public void CreditsLinksOpenTheirAddresses()
  {
    StartIn("Delivery Dude");
    Open("Settings Button");
    Open("Credits Button");
    // Each credits button sets the last opened URL to its own address.
    Press("Publisher Button");
    Assert.Equal("http://publisher.example/", Application.LastOpenedURL);
    Press("CyroLor Button");
    Assert.Equal("https://www.instagram.com/example_artist/", Application.LastOpenedURL);
    Press("DravoVex Button");
    Assert.Equal("https://musician.example/", Application.LastOpenedURL);
  }

  [Fact]
  public void CamerasFitTheAspectTheMenuTakesItsAndroidPlaceAndFramesAreShown()
  {
    StartIn("Delivery Dude");
    // At the default screen the UI and main cameras are sized 3 and 6; at 1024 by 768 they are 3.5
    // and 7.
    Assert.Equal(3f, Find("UI Camera").GetComponent<Camera>().orthographicSize);
    Assert.Equal(6f, Camera.main.orthographicSize);
    Assert.Equal(Vector3.zero, Find("Game Services Buttons").transform.localPosition);
    Host.Run(60);
    // After 60 frames the frame counter reads a time of 10 to 19.9 ms at 60 fps.
    Assert.Matches(@"^1\d\.\d ms \(60 fps\)$", GUI.LastLabel);

    Host.SetScreen(1024, 768);
    // The scene is reloaded after the screen change, because camera sizes are checked only as a
    // fresh load sets them.
    UnityEngine.SceneManagement.SceneManager.LoadScene("Delivery Dude");
    Host.Run(1);
    Assert.Equal(3.5f, Find("UI Camera").GetComponent<Camera>().orthographicSize);
    Assert.Equal(7f, Camera.main.orthographicSize);
  }

  [Fact]
  public void ServicesButtonsSignInWhenSignedOutAndOtherwiseShowTheScenesBoards()
  {
    StartIn("Delivery Dude");
    // A press that comes once signed in, before the metadata has arrived, shows nothing yet.
    System.Action<string> early = _ => LeaderboardsAndAchievements.Instance.ShowLeaderboard();
    Prime31.GPGManager.authenticationSucceededEvent += early;
    try { Press("Leaderboards Button"); }
    finally { Prime31.GPGManager.authenticationSucceededEvent -= early; }
    Assert.True(Prime31.PlayGameServices.isSignedIn());
    Assert.DoesNotContain(Host.Printed, l => l.StartsWith("PlayGameServices: showing") || l.StartsWith("Exception"));
    // Once signed in, each button shows its board, and the leaderboard is the scene's own.
    Press("Leaderboards Button");
    Assert.Contains(Host.Printed, l => l.StartsWith("PlayGameServices: showing leaderboard Delivery Dude"));
    Press("Achievements Button");
    Assert.Contains(Host.Printed, l => l.StartsWith("PlayGameServices: showing achievements"));

    Prime31.PlayGameServices.Reset();
    // The count of showing lines is taken before the press, so the press after the reset must sign
    // in without adding to it.
    int shown = Host.Printed.Count(l => l.StartsWith("PlayGameServices: showing"));
    Press("Achievements Button");
    Assert.True(Prime31.PlayGameServices.isSignedIn());
    Assert.Equal(shown, Host.Printed.Count(l => l.StartsWith("PlayGameServices: showing")));
  }

  [Fact]
  public void RecordButtonStaysHiddenAndItsLabelFollowsTheSettingAndLanguage()
  {
    StartIn("Delivery Dude");
    // GameObject.Find sees only active objects, so the button is hidden; Transform.Find through
    // the menu still reaches it and its label.
    Assert.Null(GameObject.Find("Record Button"));
    TextMeshPro label = Find("Main Menu").transform.Find("Record Button").Find("Record Label").GetComponent<TextMeshPro>();
    Assert.Equal("Record", label.text);

    // With recording allowed and French saved, the hidden label still follows the language.
    StartIn("Delivery Dude", ("AllowRecording", 1), ("I2 Language", "French"));
    Assert.Null(GameObject.Find("Record Button"));
    label = Find("Main Menu").transform.Find("Record Button").Find("Record Label").GetComponent<TextMeshPro>();
    Assert.Equal("Enregistrement...", label.text);
  }
}
