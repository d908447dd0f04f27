// The host's scene list: each scene name in build-index order with the builder that makes its objects,
// as Unity's scene files would.
using System;
using UnityEngine;

/// <summary>One playable character: its scene name, player class, score kind and what its scene adds.</summary>
public sealed class Character
{
  public string Name;
  public Type PlayerType = typeof(Player);
  public bool Distance;
  public string Objective = "Deliveries:";
  public Action<SceneContext> Extras;
}

/// <summary>What the parts of a gameplay scene hand each other while it is built.</summary>
public sealed class SceneContext
{
  public const int UILayer = 5, GroundLayer = 8, ObstacleLayer = 9, TrafficLayer = 10, PlayerLayer = 11;
  public Character Character;
  public GameObject Player, EnergyBar, Pools, Street;
  public Player PlayerScript;
  public ObjectPools ObjectPools;
}

public static class Scenes
{
  public const string First = "Start";
  public const string Shop = "ModeSelectScreen";

  public static void Register()
  {
    Host.RegisterScene(First, FirstScene.Build);
    foreach (Character c in Characters.All) { Character character = c; Host.RegisterScene(c.Name, () => BuildGameplay(character)); }
    Host.RegisterScene(Shop, ShopScene.Build);
  }

  /// <summary>A character's scene: the gameplay core, the street, the interface, then the character's own parts.</summary>
  public static SceneContext BuildGameplay(Character character)
  {
    var ctx = new SceneContext { Character = character };
    GameplayScene.Build(ctx);
    WorldScene.Build(ctx);
    InterfaceScene.Build(ctx);
    if (character.Extras != null) character.Extras(ctx);
    return ctx;
  }
}
