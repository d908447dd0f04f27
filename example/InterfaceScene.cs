// The interface of a character scene: the UI camera with its menu panels, buttons, localized texts, heart total
// and game-over texts, plus the heart tail behind the car.
using I2.Loc;
using TMPro;
using UnityEngine;

public static class InterfaceScene
{
  static readonly string[] Languages = { "English", "French", "Italian", "Spanish", "Vietnamese", "German", "Portuguese", "Dutch", "Russian", "Japanese", "Korean", "Chinese (Simplified)" };
  static object[] fonts;

  public static void Build(SceneContext ctx)
  {
    fonts = new object[] { "DamniGoGoFont", new TMP_FontAsset("DamniGoGo"), "RussianFont", new TMP_FontAsset("Russian"), "JapaneseFont", new TMP_FontAsset("Japanese"), "KoreanFont", new TMP_FontAsset("Korean"), "ChineseFont", new TMP_FontAsset("Chinese") };

    // Far below the street, looking along +z; everything under it is on the UI layer.
    GameObject cam = Art.Object("UI Camera", null, 0f, -100f, 0f);
    cam.layer = SceneContext.UILayer;
    Transform ui = cam.transform;
    Camera camera = Art.Add<Camera>(cam);
    Art.Add<UserInterfaceAspectRatio>(cam);
    GameObject model = Host.Prefab(ctx.Character.Name + " Model");
    Art.Visual(model, 0.6f, 1f, 0.6f);
    Art.Add<UserInterfaceCamera>(cam, "ObjectiveText", ctx.Character.Objective, "CharacterModel", model);
    Art.Add<MenuInput>(cam, "UICamera", camera);
    Art.Add<FPSDisplay>(cam);

    Button<SettingsButton>("Settings Button", ui, -4.6f, 2.4f, 0.8f, 0.8f).transform.localPosition += Vector3.forward * 10f;

    // Main menu, also the game-over panel: shop, game services, record, restart, heart total, character.
    Transform main = Panel<MainMenu>("Main Menu", ui, Vector3.zero, new Vector3(8f, 0f, 0f)).transform;
    Button<ShoppingButton>("Shopping Button", main, 4.4f, 1.3f).gameObject.AddComponent<GameOverButton>();
    Button<RestartButton>("Restart Button", main, 0f, -2.4f).gameObject.AddComponent<GameOverButton>();
    GameObject services = Art.Object("Game Services Buttons", main, 0f, -0.9f);
    Art.Add<AndroidMenuButtonReadjustment>(services, "NewLocalPosition", Vector3.zero);
    Button<LeaderboardsButton>("Leaderboards Button", services.transform, 4.4f, 0.4f);
    Button<AchievementsButton>("Achievements Button", services.transform, 4.4f, -0.5f);
    RecordButton record = Button<RecordButton>("Record Button", main, 4.4f, 0.4f);
    Art.Set(record, "MyText", Label("Record Label", record.transform, 0f, 0f));

    TotalHearts(main, 3.4f, 2.5f, 0f);
    Art.Object("Game Over Heart Destination", main, 2.8f, 2.5f).tag = "GameOverHeartDestination";
    GameObject display = Art.Object("Character Display", main, 2.6f, -1.6f);
    Art.Add<SpawnCharacterModel>(Art.Object("Character Model Spawn", display.transform));

    // Settings column on the left: music, sound effects, credits, language.
    Transform settings = Panel<SettingsMenu>("Settings Menu", ui, Vector3.zero, new Vector3(-12f, 0f, 0f)).transform;
    MusicButton music = Button<MusicButton>("Music Button", settings, -4.2f, 1.3f);
    Art.Set(music, "Label", Label("Music Label", music.transform, 0f, 0f));
    Art.Set(Button<SoundEffectsButton>("Sound Effects Button", settings, -4.2f, 0.4f), "SoundEffectsOn", Art.Material("Sound Effects On"), "SoundEffectsOff", Art.Material("Sound Effects Off", 0.25f, 0.25f, 0.25f));
    Button<CreditsButton>("Credits Button", settings, -4.2f, -0.5f);
    Button<LanguageButton>("Language Button", settings, -4.2f, -1.4f);

    // The tap-to-start button and its hint; they slide away while credits or languages are shown.
    Transform instructions = Panel<InstructionsMenu>("Instructions Menu", ui, Vector3.zero, new Vector3(0f, -8f, 0f)).transform;
    Button<InstructionButton>("Instruction Button", instructions, 0f, 0.25f, 6f, 3.5f);
    GameObject touch = Art.Object("Touch Instructions", instructions, 0f, -1.9f, -0.1f);
    Art.Visual(touch, 1f, 0.6f, 0.1f);
    Art.Add<TouchInstructions>(touch, "TouchInstructionsNeutral", Art.Material("Touch Neutral"), "TouchInstructionsLeft", Art.Material("Touch Left"), "TouchInstructionRight", Art.Material("Touch Right"));

    // Credits and languages open in the middle, a little nearer the camera.
    Transform credits = Panel<CreditsScreen>("Credits Screen", ui, new Vector3(0f, 0f, -1f), new Vector3(0f, 8f, -1f)).transform;
    Button<Publisher>("Publisher Button", credits, 0f, 1f, 3f);
    Button<CyroLor>("CyroLor Button", credits, 0f, 0f, 3f);
    Button<DravoVex>("DravoVex Button", credits, 0f, -1f, 3f);

    GameObject languages = Panel<LanguageScreen>("Language Screen", ui, new Vector3(0f, 0f, -1f), new Vector3(0f, 8f, -1f));
    for (int i = 0; i < Languages.Length; i++)
    {
      // Each choice answers a tap (SetLanguage) and a mouse release (SimpleButton -> dfSetLanguage).
      SetLanguage choice = Button<SetLanguage>(Languages[i] + " Button", languages.transform, -2f + 2f * (i % 3), 1.4f - 0.8f * (i / 3), 1.8f);
      choice._Language = Languages[i];
      choice.gameObject.AddComponent<SimpleButton>();
      Art.Add<dfSetLanguage>(choice.gameObject, "Language", Languages[i]);
    }
    GameObject sample = Label("Player Color Text", languages.transform, 0f, -1.9f, "Main Menu/Player Color").gameObject;
    sample.AddComponent<CallbackNotification>();
    sample.AddComponent<TextContainer>();
    sample.AddComponent<TextContainerResizer>();
    // The language cycler of the localization kit stays switched off in the scene.
    Art.Add<ToggleLanguage>(languages).enabled = false;

    // Game-over texts (their grandparent is the UI camera) read the score objects of the character's kind.
    Transform over = Art.Object("Game Over Screen", ui, 0f, 0f, 10f).transform;
    if (ctx.Character.Distance)
    {
      Label("Game Over Distance", over, 0f, 1.8f).gameObject.AddComponent<GameOverDistance>();
      Label("Game Over Best Distance", over, 0f, 1.2f).gameObject.AddComponent<GameOverBestDistance>();
    }
    else
    {
      Label("Game Over Deliveries", over, 0f, 1.8f).gameObject.AddComponent<GameOverDeliveries>();
      Label("Game Over Best Score", over, 0f, 1.2f).gameObject.AddComponent<GameOverBestScore>();
    }
    GameObject shot = Art.Object("Screenshot", ui, -5f, -10f, 9.8f);
    Art.Visual(shot, 3f, 2f, 0.05f);
    Art.Add<CaptureScreenshot>(shot, "MainMenu", main);
    Label("Screenshot Label", shot.transform, 0f, 1.2f, "Main Menu/Screenshot");
    Art.Add<ScreenText>(Art.Text(Art.Object("Screen Text", ui, 10f, 2.2f, 10f), ctx.Character.Name).gameObject);

    // The hearts chain behind the car from here; the running score rides on it until the hearts merge.
    GameObject tail = Art.Object("Heart Tail", ctx.Player != null ? ctx.Player.transform : null, 0f, 1f, -2f);
    tail.tag = "HeartTail";
    GameObject score = Art.Object("Score Display", tail.transform, 0f, 0.5f);
    Art.Text(score, "0");
    score.AddComponent<ScoreDisplay>();
  }

  static GameObject Panel<T>(string name, Transform ui, Vector3 shown, Vector3 hidden) where T : SmoothTransition
  {
    Vector3 front = Vector3.forward * 10f;
    GameObject go = Art.Object(name, ui);
    go.transform.localPosition = front + shown;
    Art.Add<T>(go, "TransitionInDestination", front + shown, "TransitionOutDestination", front + hidden);
    return go;
  }

  /// <summary>A tappable button: a placeholder face and a UI-layer box the UI camera's ray reaches.</summary>
  static T Button<T>(string name, Transform parent, float x, float y, float w = 1.6f, float h = 0.7f) where T : Component
  {
    GameObject go = Art.Object(name, parent, x, y);
    Art.Visual(go, w, h, 0.1f);
    Art.Box(go, w, h, 0.2f);
    return go.AddComponent<T>();
  }

  /// <summary>A text whose font follows the language's script, localized from a term when one is given.</summary>
  static TextMeshPro Label(string name, Transform parent, float x, float y, string term = null)
  {
    GameObject go = Art.Object(name, parent, x, y, -0.1f);
    TextMeshPro text = Art.Text(go);
    Art.Add<FontSelector>(go, fonts);
    if (term != null) Art.Add<Localize>(go, "Term", term);
    return text;
  }

  /// <summary>The heart total with its pickup clips and heart effects, as the gameplay and shop scenes show it.</summary>
  public static void TotalHearts(Transform parent, float x, float y, float z)
  {
    GameObject hearts = Art.Object("Total Hearts", parent, x, y, z);
    Art.Text(hearts);
    GameObject effectAt = Art.Object("Heart UI Effect Location", hearts.transform, 0f, 0f, -0.5f);
    Art.Add<TotalHearts>(hearts, "HeartPickupAudioClip", Art.Clip("Heart Pickup"), "LargeHeartPickupAudioClip", Art.Clip("Large Heart Pickup"),
      "HeartUIEffectLocation", effectAt.transform, "HeartUIEffect", HeartEffect("Heart UI Effect", 2f), "HeartLargeUIEffect", HeartEffect("Heart Large UI Effect", 4f));
  }

  static GameObject HeartEffect(string name, float scale)
  {
    GameObject prefab = Host.Prefab(name);
    prefab.layer = SceneContext.UILayer;
    Art.Add<HeartUIEffect>(prefab, "myTextMesh", Art.Text(prefab, "+"), "DestinationScale", Vector3.one * scale);
    return prefab;
  }
}
