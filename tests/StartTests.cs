/*
 * Boots the game from its first scene and checks what carries across scene loads. This covers the
 * jump to the saved character's scene, the single surviving copy of each service object, the
 * capped screen size, and the songs SpinMasterDJ switches between.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
  [Fact]
  public void FirstSceneOpensTheSavedCharactersScene()
  {
    Game.Start(SaveFolder);
    Assert.Equal(Scenes.First, SceneManager.GetActiveScene().name);
    // The first scene hands over within one frame: to Delivery Dude when no character is saved,
    // and to the saved one otherwise.
    Host.Run(1);
    Assert.Equal("Delivery Dude", SceneManager.GetActiveScene().name);

    string saved = Characters.All.Last().Name;
    PlayerPrefs.SetString("CurrentCharacter", saved);
    Game.Start(SaveFolder);
    Host.Run(1);
    Assert.Equal(saved, SceneManager.GetActiveScene().name);
  }

  [Fact]
  public void SecondCopiesOfTheSingletonsRemoveThemselves()
  {
    Game.Start(SaveFolder);
    Host.Run(1);
    SpinMasterDJ dj = SpinMasterDJ.Instance;
    InAppPurchasing iap = InAppPurchasing.Instance;
    LeaderboardsAndAchievements services = LeaderboardsAndAchievements.Instance;
    // Reloading build index 0 brings second copies of the service objects. Three frames later the
    // first copies are still the Instance, and each type has one object left.
    SceneManager.LoadScene(0);
    Host.Run(3);
    Assert.Equal("Delivery Dude", SceneManager.GetActiveScene().name);
    Assert.Same(dj, SpinMasterDJ.Instance);
    Assert.Same(iap, InAppPurchasing.Instance);
    Assert.Same(services, LeaderboardsAndAchievements.Instance);
    Assert.Single(Object.FindObjectsOfType<SpinMasterDJ>());
    Assert.Single(Object.FindObjectsOfType<InAppPurchasing>());
    Assert.Single(Object.FindObjectsOfType<LeaderboardsAndAchievements>());
    Assert.Single(Object.FindObjectsOfType<ScreenResolution>());
    Assert.Single(Object.FindObjectsOfType<Services>());
    Assert.Single(Object.FindObjectsOfType<PreviousSceneManager>());
    // Only the kept billing listener answers: a paid purchase counts once.
    Prime31.GoogleIAB.CompleteTestPurchase(iap.IAP200Hearts.ToLower());
    Assert.Equal(200, TotalHearts.Instance.TotalHeartsValue);
  }

  [Fact]
  public void ScreenResolutionScalesScreensWiderThan1280Down()
  {
    Host.Reset(SaveFolder);
    Host.SetScreen(1920, 1080);
    Scenes.Register();
    Host.LoadFirstScene();
    // 1920x1080 is scaled by 1280/1920 to 1280x720, keeping the aspect ratio, and the frame rate
    // is set to 60.
    Assert.Equal(1280, Screen.width);
    Assert.Equal(720, Screen.height);
    Assert.Equal(60, Application.targetFrameRate);
  }

  [Fact]
  public void SpinMasterDJMovesBetweenSongsWithFadesAndFollowsTheMusicButton()
  {
    Game.Start(SaveFolder);
    Host.Run(2);
    SpinMasterDJ dj = SpinMasterDJ.Instance;
    Assert.Equal(SpinMasterDJ.Song.Intro, dj.CurrentSong);
    Assert.True(dj.Intro.isPlaying);
    Assert.Equal(1f, dj.Intro.volume);

    Game.Tap("Settings Button");
    Host.RunSeconds(0.3f);
    // The Music button toggles the Intro volume between 1 and 0.
    Game.Tap("Music Button");
    Assert.Equal(0f, dj.Intro.volume);
    Game.Tap("Music Button");
    Assert.Equal(1f, dj.Intro.volume);

    // The start's slow motion slows the scaled-time fades.
    Game.Tap("Instruction Button");
    // 0.6 seconds after the tap, the Gameplay song is at full volume while Intro is still fading,
    // between 0.5 and 1. After 1.2 more seconds Intro is silent.
    Host.RunSeconds(0.6f);
    Assert.Equal(SpinMasterDJ.Song.Gameplay, dj.CurrentSong);
    Assert.Same(Field<AudioClip>(Object.FindObjectOfType<StartGame>(), "GameplayMusic"), dj.Gameplay.clip);
    Assert.Equal(1f, dj.Gameplay.volume);
    Assert.InRange(dj.Intro.volume, 0.5f, 1f);
    Host.RunSeconds(1.2f);
    Assert.Equal(0f, dj.Intro.volume);

    // Running out of energy cuts to the game-over song at once, in the frame the bar empties
    // (a tank caught later gives another life and the gameplay song back).
    EnergyBar bar = Object.FindObjectOfType<EnergyBar>();
    bar.SetDecayRate(5f);
    // Frames run one at a time so the song is checked in the very frame isEnergyDepleted turns
    // true, within at most 300 frames.
    for (int frame = 0; frame < 300 && !Field<bool>(bar, "isEnergyDepleted"); frame++) Host.Run(1);
    Assert.Equal(SpinMasterDJ.Song.GameOver, dj.CurrentSong);
    Assert.True(dj.Wasted.isPlaying);
    Assert.Equal(1f, dj.Wasted.volume);
    Assert.Equal(0f, dj.Gameplay.volume);
  }
}
