// The shop (ModeSelectScreen). Its camera looks along -x, so screen right is +z: the carousel lines the characters up
// along z and SetActiveCharacter slides the current one to the middle. The buttons hang in front of the camera;
// collider sizes are in world axes (x depth, y height, z width).
using UnityEngine;

public static class ShopScene
{
  public static void Build()
  {
    GameObject cam = Art.Object("Shop Camera", null, 10f, 0f, 0f);
    cam.tag = "MainCamera";
    cam.layer = SceneContext.UILayer;
    cam.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
    Camera camera = cam.AddComponent<Camera>();
    camera.orthographicSize = 12f;
    cam.AddComponent<AudioListener>();
    Art.Add<MenuInput>(cam, "UICamera", camera);

    GameObject carousel = Art.Object("Carousel");
    carousel.layer = SceneContext.UILayer;
    for (int i = 0; i < Characters.All.Length; i++)
    {
      GameObject model = Art.Object(Characters.All[i].Name, carousel.transform, 0f, 0f, i);
      Art.Visual(model, 0.8f, 2f, 0.8f);
      Art.Box(model, 0.8f, 2f, 0.8f, cy: 1f);
      Art.Add<CharacterModel>(model, "characterName", Characters.All[i].Name, "price", 100 * i);
    }
    Art.Add<SetActiveCharacter>(carousel);

    Transform ui = Art.Object("Shop Interface", cam.transform, 0f, 0f, 5f).transform;
    Button<BuyButton>(ui, "Buy Button", 0f, -4.9f);
    Button<LoadGameplayScene>(ui, "Play Button", 0f, -50f);
    Button<BackButton>(ui, "Back Button", -18f, 10f);
    GameObject bar = Art.Object("Loading Bar", ui, -8f, -9f, 0f);
    Art.Visual(bar, 16f, 0.6f, 0.1f);
    Art.Add<LoadingBar>(bar, "energyColor", Art.Gradient(Color.red, new Color(0f, 1f, 0f)));
    GameObject loading = Art.Object("Loading Text", ui, 0f, -7.5f, 0f);
    Art.Text(loading);
    loading.AddComponent<LoadingText>();

    InterfaceScene.TotalHearts(ui, 16f, 10f, 0f);

    Art.Add<LoadShoppingMusic>(Art.Object("Shop Music"), "ShoppingMusic", Art.Clip("Shop Music", 90f));
    GameObject source = Host.Prefab("Audio Source");
    source.AddComponent<AudioSource>();
    source.AddComponent<AudioSourceInstance>();
    GameObject pools = Art.Object("Object Pools");
    Art.Add<ObjectPools>(pools, "audioSourcePool", Art.Pool(pools.transform, source, 6));
    Art.Add<AudioManager>(Art.Object("Audio Manager"));
  }

  static void Button<T>(Transform ui, string name, float x, float y) where T : Component
  {
    GameObject go = Art.Object(name, ui, x, y, 0f);
    Art.Visual(go, 4f, 1.5f, 0.2f);
    Art.Box(go, 0.2f, 1.5f, 4f);
    go.AddComponent<T>();
  }
}
