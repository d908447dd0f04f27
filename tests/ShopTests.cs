/*
 * Checks the shop scene: opening it from a character scene, unlocking characters with hearts,
 * leaving through the loading bar, billing purchases and a delayed leaderboard lookup. A button
 * counts as shown or hidden by its local y: -4.9 on screen, -50 parked off it. Tests seed saved
 * values through StartIn before acting.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests : GameTest
{
  // Carousel prices are 100 per place after Delivery Dude.
  static readonly string Cheap = Characters.All[1].Name, Dear = Characters.All[2].Name;

  static float Shown(string button) { return Find(button).transform.localPosition.y; }
  static int Hearts() { return TotalHearts.Instance.TotalHeartsValue; }

  [Fact]
  public void ShoppingButtonOpensTheShopWithShopMusicOnTheCurrentCharacter()
  {
    // Starting in Cheap's scene with it current and unlocked, the shop shows Cheap at z 0 of the
    // carousel, with Play up and Buy down, and plays Shop Music on the Gameplay source.
    StartIn(Cheap, ("CurrentCharacter", Cheap), (Cheap + " Unlocked", 1));
    Game.Tap("Shopping Button");
    Host.RunSeconds(0.3f);
    Assert.Equal(Scenes.Shop, SceneManager.GetActiveScene().name);
    Host.RunSeconds(0.3f);
    SpinMasterDJ dj = SpinMasterDJ.Instance;
    Assert.Equal(SpinMasterDJ.Song.Gameplay, dj.CurrentSong);
    Assert.Equal("Shop Music", dj.Gameplay.clip.name);
    Assert.Equal(1f, dj.Gameplay.volume);
    Assert.Equal(0f, Find(Cheap).transform.position.z, 3);
    Assert.Equal(-4.9f, Shown("Play Button"), 3);
    Assert.Equal(-50f, Shown("Buy Button"), 3);
  }

  [Fact]
  public void BuySpendsHeartsOnALockedCharacterOnlyWhenThereAreEnough()
  {
    StartIn(Scenes.Shop, ("TotalHearts", 150));
    Host.Run(1);
    Assert.Equal(-4.9f, Shown("Play Button"), 3);
    // With 150 hearts, the locked Dear at 200 shows Buy, but tapping it spends nothing and unlocks
    // nothing.
    Game.Tap(Dear);
    Assert.Equal(-4.9f, Shown("Buy Button"), 3);
    Assert.Equal(-50f, Shown("Play Button"), 3);
    Game.Tap("Buy Button");
    Assert.Equal(150, Hearts());
    Assert.Equal(0, PlayerPrefs.GetInt(Dear + " Unlocked", 0));

    Game.Tap(Cheap);
    // Cheap costs 100, so 150 becomes 50 both in memory and in PlayerPrefs, and the unlocked
    // character shows Play instead of Buy.
    Game.Tap("Buy Button");
    Assert.Equal(50, Hearts());
    Assert.Equal(50, PlayerPrefs.GetInt("TotalHearts"));
    Assert.Equal(1, PlayerPrefs.GetInt(Cheap + " Unlocked"));
    Assert.Equal(-50f, Shown("Buy Button"), 3);
    Assert.Equal(-4.9f, Shown("Play Button"), 3);
  }

  [Fact]
  public void PlaySavesTheCharacterAndLoadsItsSceneWithTheLoadingBar()
  {
    StartIn(Scenes.Shop, (Cheap + " Unlocked", 1));
    Host.Run(1);
    Game.Tap(Cheap);
    Game.Tap("Play Button");
    // Right after Play the shop is still active and the bar is partly filled. Two frames later
    // Cheap's scene is loaded and saved as current.
    Assert.Equal(Scenes.Shop, SceneManager.GetActiveScene().name);
    Assert.InRange(Find("Loading Bar").transform.localScale.x, 0.1f, 0.9f);
    Assert.StartsWith("Loading", Find("Loading Text").GetComponent<TMPro.TextMeshPro>().text);
    Host.Run(2);
    Assert.Equal(Cheap, SceneManager.GetActiveScene().name);
    Assert.Equal(Cheap, PlayerPrefs.GetString("CurrentCharacter"));
    Assert.Equal(SpinMasterDJ.Song.Intro, SpinMasterDJ.Instance.CurrentSong);
  }

  [Fact]
  public void BackLoadsTheSavedCharactersSceneWhateverIsSelected()
  {
    StartIn(Scenes.Shop, ("CurrentCharacter", Cheap), (Cheap + " Unlocked", 1));
    Host.Run(1);
    // Back ignores the Delivery Dude selection and loads the saved Cheap scene.
    Game.Tap("Delivery Dude");
    Game.Tap("Back Button");
    Assert.InRange(Find("Loading Bar").transform.localScale.x, 0.1f, 0.9f);
    Host.Run(3);
    Assert.Equal(Cheap, SceneManager.GetActiveScene().name);
  }

  [Fact]
  public void InAppPurchasesGoThroughBillingAndOnlyAPaidOneAddsHearts()
  {
    StartIn(Scenes.Shop);
    InAppPurchasing iap = InAppPurchasing.Instance;
    Assert.True(iap.HasProducts);
    Game.Command("send InAppPurchasing.Buy200Hearts");
    iap.Buy1200Hearts();
    iap.Buy3000Hearts();
    iap.BuyNoAds();
    iap.RestorePurchases();
    Host.Run(1);
    Assert.Equal(0, Hearts());
    Assert.Equal(4, Host.Printed.Count(l => l.Contains("payment not completed")));

    // The 200 and 3000 packs give 3200 in total. The no-ads item adds no hearts and, unlike the
    // heart pack, is not reported as consumed.
    Assert.True(GoogleIAB.CompleteTestPurchase(iap.IAP200Hearts.ToLower()));
    GoogleIAB.CompleteTestPurchase(iap.IAP3000Hearts.ToLower());
    GoogleIAB.CompleteTestPurchase(iap.IAPNoAds.ToLower());
    Assert.Equal(3200, Hearts());
    Assert.Equal(3200, PlayerPrefs.GetInt("TotalHearts"));
    Assert.Contains("GoogleIAB: consumed gogofast200hearts", Host.Printed);
    Assert.DoesNotContain("GoogleIAB: consumed gogofastnoads", Host.Printed);
  }

  [Fact]
  public void ASelectedCharactersScoreIsLookedUpAfterFiveSeconds()
  {
    StartIn(Scenes.Shop);
    PlayGameServices.authenticate();
    PlayGameServices.submitScore(PlayGameServices.getAllLeaderboardMetadata().First(l => l.title == Cheap).leaderboardId, 42, "");
    string loaded = null;
    // The listener is removed in finally because the event is static. The lookup for the tapped
    // character lands between 4.9 and 5.1 seconds.
    LeaderboardsAndAchievements.ScoreLoaded listener = (score, board) => loaded = board + " " + score.value;
    LeaderboardsAndAchievements.OnScoreLoaded += listener;
    try
    {
      Game.Tap(Cheap);
      Host.RunSeconds(4.9f);
      Assert.Null(loaded);
      Host.RunSeconds(0.2f);
      Assert.Equal(Cheap + " 42", loaded);
    }
    finally { LeaderboardsAndAchievements.OnScoreLoaded -= listener; }
  }
}
