// The first scene (build index 0): the scene loader and the services that persist across scenes. The singletons are
// roots that keep themselves; PreviousSceneManager keeps nothing itself, so it lives under the persistent Services.
using UnityEngine;

public static class FirstScene
{
  public static void Build()
  {
    GameObject services = Art.Object("Services");
    Art.Add<Services>(services);
    Art.Add<PreviousSceneManager>(Art.Object("PreviousSceneManager", services.transform));
    Art.Add<ScreenResolution>(Art.Object("ScreenResolution"));
    Art.Add<LeaderboardsAndAchievements>(Art.Object("LeaderboardsAndAchievements"));
    Art.Add<InAppPurchasing>(Art.Object("InAppPurchasing"));
    GameObject dj = Art.Object("SpinMasterDJ");
    Art.Add<SpinMasterDJ>(dj, "Intro", Music(dj, "Intro Music", true), "Gameplay", Music(dj, "Gameplay Music", true), "Wasted", Music(dj, "Wasted Music", false));
    Art.Add<SceneLoader>(Art.Object("SceneLoader"));
  }

  static AudioSource Music(GameObject dj, string clip, bool loop)
  {
    AudioSource source = Art.Add<AudioSource>(Art.Object(clip, dj.transform));
    source.clip = Art.Clip(clip, loop ? 90f : 6f);
    source.loop = loop;
    return source;
  }
}
