// Blank placeholders for the game's art and small helpers that build scene objects in code, as the scene
// files would hold them.
using System;
using TMPro;
using UnityEngine;

public static class Art
{
  public static Mesh Mesh(string name, float x = 1f, float y = 1f, float z = 1f)
  {
    return new Mesh { name = name, bounds = new Bounds(new Vector3(0f, y / 2f, 0f), new Vector3(x, y, z)) };
  }
  public static Mesh[] Meshes(string name, int count, float y = 1f)
  {
    var meshes = new Mesh[count];
    for (int i = 0; i < count; i++) meshes[i] = Mesh(name + " " + i, 1f, y, 1f);
    return meshes;
  }
  public static Material Material(string name, float r = 1f, float g = 1f, float b = 1f) { return new Material(name) { color = new Color(r, g, b, 1f) }; }
  public static Material[] Materials(string name, int count)
  {
    var materials = new Material[count];
    for (int i = 0; i < count; i++) materials[i] = Material(name + " " + i, (i + 1f) / count, 0.5f, 1f - (i + 1f) / count);
    return materials;
  }
  public static AudioClip Clip(string name, float length = 0.5f) { return new AudioClip(name, length); }
  public static Gradient Gradient(Color from, Color to)
  {
    var g = new Gradient();
    g.SetKeys(new[] { new GradientColorKey(from, 0f), new GradientColorKey(to, 1f) }, new[] { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) });
    return g;
  }

  /// <summary>A new object under parent (or at the root) at a local position.</summary>
  public static GameObject Object(string name, Transform parent = null, float x = 0f, float y = 0f, float z = 0f)
  {
    var go = new GameObject(name);
    if (parent != null) go.transform.SetParent(parent, false);
    go.transform.localPosition = new Vector3(x, y, z);
    if (parent != null) go.layer = parent.gameObject.layer;
    return go;
  }

  /// <summary>Adds a component and sets its serialized fields by name, pairwise: "Field", value, ...</summary>
  public static T Add<T>(GameObject go, params object[] fields) where T : Component
  {
    T c = go.AddComponent<T>();
    Set(c, fields);
    return c;
  }
  public static void Set(object target, params object[] fields)
  {
    for (int i = 0; i + 1 < fields.Length; i += 2) Host.SetField(target, (string)fields[i], fields[i + 1]);
  }

  /// <summary>A mesh and a renderer with its own blank material.</summary>
  public static MeshRenderer Visual(GameObject go, float x = 1f, float y = 1f, float z = 1f)
  {
    go.AddComponent<MeshFilter>().sharedMesh = Mesh(go.name, x, y, z);
    MeshRenderer r = go.AddComponent<MeshRenderer>();
    r.sharedMaterial = Material(go.name);
    return r;
  }
  public static BoxCollider Box(GameObject go, float x = 1f, float y = 1f, float z = 1f, bool trigger = false, float cy = 0f)
  {
    BoxCollider b = go.AddComponent<BoxCollider>();
    b.size = new Vector3(x, y, z);
    b.center = new Vector3(0f, cy, 0f);
    b.isTrigger = trigger;
    return b;
  }
  public static TextMeshPro Text(GameObject go, string text = "")
  {
    TextMeshPro t = go.AddComponent<TextMeshPro>();
    t.text = text;
    return t;
  }
  /// <summary>A pool of copies of a prefab, made as the scene file would list them.</summary>
  public static ObjectPoolerScript Pool(Transform parent, GameObject prefab, int count)
  {
    GameObject go = Object(prefab.name + " Pool", parent);
    var items = new GameObject[count];
    for (int i = 0; i < count; i++) items[i] = UnityEngine.Object.Instantiate(prefab, go.transform);
    return Add<ObjectPoolerScript>(go, "PooledObjects", items);
  }
}
