// Stands in for the Unity player loop: the host registers scenes and runs frames (fixed steps, Start, Update,
// coroutines and Invokes, LateUpdate, OnGUI, end of frame, deferred Destroy, scene loads), as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
  public static class Host
  {
    /// <summary>A pending Invoke or InvokeRepeating, or an animation event.</summary>
    internal sealed class Timer
    {
      internal readonly Component target; internal readonly string method; internal float due; internal readonly float repeat;
      internal Timer(Component target, string method, float due, float repeat) { this.target = target; this.method = method; this.due = due; this.repeat = repeat; }
    }

    public const float FrameTime = 1f / 60f;
    internal static readonly List<GameObject> AllObjects = new List<GameObject>();
    /// <summary>Raised on every change of which objects and components are live; the lists below are rebuilt after one.</summary>
    internal static int version;
    internal static readonly HashSet<MonoBehaviour> invokers = new HashSet<MonoBehaviour>();
    static int liveVersion = -1;
    static List<Component> live;
    internal static List<Component> LiveComponents
    {
      get
      {
        if (liveVersion != version) { live = AllObjects.Where(g => !g.destroyed && !g.isAsset && g.activeInHierarchy).SelectMany(g => g.components).ToList(); liveVersion = version; }
        return live;
      }
    }
    static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
    static readonly List<(Object obj, float when)> destroyQueue = new List<(Object, float)>();
    static readonly List<Component> deferred = new List<Component>();
    internal static readonly List<Timer> animationEvents = new List<Timer>();
    static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
    static bool building;
    static float fixedAccumulator;
    internal static int pendingScene = -1;
    /// <summary>The time of the frame whose Updates ran last (what the joints measure the parent's motion by).</summary>
    internal static float lastFrameTime;
    static Collider mouseDown;
    internal static AsyncOperation pendingAsync;

    public static readonly List<string> Printed = new List<string>();
    public static bool Quiet;

    static Host() { CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture; CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; }

    public static void Log(string line) { Printed.Add(line); if (!Quiet) Console.WriteLine(line); }

    // ---- scenes
    public static void RegisterScene(string name, Action builder) { scenes.Add((name, builder)); }
    internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.name == name); }
    internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].name : null; }
    public static void LoadFirstScene() { LoadNow(0, false); }

    internal static void LoadNow(int index, bool notify)
    {
      foreach (GameObject go in AllObjects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(go);
      destroyQueue.RemoveAll(d => d.obj.destroyed);
      SceneManager.active = new Scene(scenes[index].name, index);
      building = true;
      try { scenes[index].build(); }
      finally { building = false; }
      foreach (Component c in deferred.ToList()) Wake(c);
      deferred.Clear();
      if (notify)
        foreach (MonoBehaviour b in Behaviours()) Call(b, "OnLevelWasLoaded", index);
    }

    // ---- objects
    internal static void Register(GameObject go) { AllObjects.Add(go); version++; }

    public static GameObject Prefab(string name)
    {
      var go = new GameObject(name);
      go.asset = true;
      version++;
      return go;
    }

    internal static void Awaken(Component c)
    {
      version++;
      if (c.owner.isAsset) return;
      if (building) { deferred.Add(c); return; }
      if (c.owner.activeInHierarchy) Wake(c);
    }

    static void Wake(Component c)
    {
      if (c.awoken || c.destroyed || !c.owner.activeInHierarchy || c.owner.isAsset) return;
      c.awoken = true;
      if (!(c is MonoBehaviour)) return;
      Call(c, "Awake", null);
      if (!c.destroyed && ((Behaviour)c).enabled && c.owner.activeInHierarchy) Call(c, "OnEnable", null);
    }

    internal static void ActiveChanged(GameObject go, bool nowActive)
    {
      version++;
      if (go.isAsset) return;
      foreach (GameObject g in Affected(go, new List<GameObject>()))
      {
        if (g.activeInHierarchy != nowActive) continue;
        foreach (Component c in g.components.ToList())
        {
          if (nowActive)
          {
            if (building && !c.awoken) { if (!deferred.Contains(c)) deferred.Add(c); continue; }
            if (!c.awoken) Wake(c);
            else if (c is MonoBehaviour b && b.enabled) Call(b, "OnEnable", null);
          }
          else if (c is MonoBehaviour m && c.awoken)
          {
            // Pending Invokes stop; one made by OnDisable itself still runs, as the game's pool returns expect.
            m.CancelInvoke();
            if (m.enabled) Call(m, "OnDisable", null);
            m.StopAllCoroutines();
          }
        }
      }
    }

    /// <summary>The object and the descendants its change reaches (active themselves), listed before any message runs.</summary>
    static List<GameObject> Affected(GameObject go, List<GameObject> list)
    {
      list.Add(go);
      foreach (Transform child in go.transform.children) if (child.gameObject.activeSelfField) Affected(child.gameObject, list);
      return list;
    }

    static IEnumerable<GameObject> Hierarchy(GameObject go)
    {
      yield return go;
      foreach (Transform child in go.transform.children.ToList())
        foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
    }

    internal static void ScheduleDestroy(Object obj, float when) { destroyQueue.Add((obj, when)); }

    internal static void DestroyNow(Object obj)
    {
      if (obj.destroyed) return;
      version++;
      if (obj is GameObject go)
      {
        bool active = go.activeInHierarchy;
        foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
        foreach (Component c in go.components.ToList()) DestroyComponent(c, active);
        go.transform.parent?.children.Remove(go.transform);
        go.destroyed = true;
        go.transform.destroyed = true;
        AllObjects.Remove(go);
      }
      else if (obj is Component c) DestroyComponent(c, c.owner.activeInHierarchy);
      else obj.destroyed = true;
    }

    static void DestroyComponent(Component c, bool active)
    {
      if (c.destroyed) return;
      if (c is MonoBehaviour m && c.awoken)
      {
        if (active && m.enabled) Call(m, "OnDisable", null);
        Call(m, "OnDestroy", null);
        m.StopAllCoroutines();
        m.CancelInvoke();
      }
      if (!(c is Transform)) { c.destroyed = true; c.owner.components.Remove(c); }
    }

    /// <summary>Instantiate: copies the object with its children and components; references inside the copied
    /// hierarchy point at the copies.</summary>
    internal static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
    {
      GameObject source = original as GameObject ?? ((Component)original).gameObject;
      var map = new Dictionary<object, object>();
      GameObject copy = CopyTree(source, map);
      map[source] = copy;
      foreach (var pair in map.ToList())
        if (pair.Key is Component) Remap((Component)pair.Value, map);
      copy.transform.SetParentRaw(null);
      copy.transform.localPosition = source.transform.position;
      copy.transform.localRotation = source.transform.rotation;
      copy.transform.localScale = source.transform.lossyScale;
      if (parent != null) copy.transform.SetParentRaw(parent);
      if (parent != null && position == null) { copy.transform.localPosition = source.transform.localPosition; copy.transform.localRotation = source.transform.localRotation; copy.transform.localScale = source.transform.localScale; }
      if (position != null) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
      foreach (GameObject g in Hierarchy(copy)) foreach (Component c in g.components.ToList()) Awaken(c);
      return original is GameObject ? (Object)copy : (Object)map[original];
    }

    static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
    {
      // The copy's name gains "(Clone)" only when the copied object is a root and its name does
      // not already end that way; Unity adds "(Clone)" to every instantiated object, even a child
      // or a copy of a copy (giving "(Clone)(Clone)"), while the children inside the copy keep
      // their names.
      var copy = new GameObject(source.name.EndsWith("(Clone)") || source.transform.parent != null ? source.name : source.name + "(Clone)");
      copy.tag = source.tag; copy.layer = source.layer; copy.activeSelfField = source.activeSelfField;
      map[source] = copy;
      map[source.transform] = copy.transform;
      copy.transform.localPosition = source.transform.localPosition;
      copy.transform.localRotation = source.transform.localRotation;
      copy.transform.localScale = source.transform.localScale;
      foreach (Component c in source.components)
      {
        if (c is Transform) continue;
        // Every field is copied shallowly here: non-serialized fields keep the original's values,
        // and a list or other reference is shared by original and copy unless Remap rebuilds it
        // because it holds UnityEngine objects. Unity's Instantiate copies only serialized fields,
        // and copies them by value.
        var cc = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
        SetId(cc);
        cc.ResetCopy();
        cc.Attach(copy);
        copy.components.Add(cc);
        map[c] = cc;
      }
      foreach (Transform child in source.transform.children)
        CopyTree(child.gameObject, map).transform.SetParentRaw(copy.transform);
      return copy;
    }

    static void SetId(Object o) { typeof(Object).GetField("id", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, Interlocked()); }
    static int idSeed = 1 << 24;
    static int Interlocked() { return ++idSeed; }

    static void Remap(Component c, Dictionary<object, object> map)
    {
      for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
          if (f.DeclaringType.Assembly == typeof(Host).Assembly && f.DeclaringType.Namespace == "UnityEngine") continue;
          object v = f.GetValue(c);
          if (v is Object o && map.TryGetValue(o, out object m)) f.SetValue(c, m);
          else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
          {
            var na = (Array)a.Clone();
            for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out object me)) na.SetValue(me, i);
            f.SetValue(c, na);
          }
          else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
          {
            var nl = (IList)Activator.CreateInstance(v.GetType());
            foreach (object e in list) nl.Add(e is Object eo && map.TryGetValue(eo, out object me) ? me : e);
            f.SetValue(c, nl);
          }
        }
    }

    public static void SetField(object target, string field, object value)
    {
      for (Type t = target.GetType(); t != null; t = t.BaseType)
      {
        FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        if (f == null) continue;
        if (value is LayerMask lm && f.FieldType == typeof(int)) value = lm.value;
        if (value is int iv && f.FieldType == typeof(LayerMask)) value = (LayerMask)iv;
        if (value is int iv2 && f.FieldType == typeof(float)) value = (float)iv2;
        if (value is double dv && f.FieldType == typeof(float)) value = (float)dv;
        f.SetValue(target, value);
        return;
      }
      throw new MissingFieldException(target.GetType().Name, field);
    }

    public static object GetField(object target, string field)
    {
      for (Type t = target.GetType(); t != null; t = t.BaseType)
      {
        FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
        if (f != null) return f.GetValue(target);
      }
      throw new MissingFieldException(target.GetType().Name, field);
    }

    // ---- messages
    internal static MethodInfo FindMethod(Type type, string name, int args)
    {
      if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
      for (Type t = type; t != null && m == null; t = t.BaseType)
        m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
             .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethod);
      return methods[(type, name, args)] = m;
    }

    /// <summary>Calls a message on a component, with or without its parameter; false when it has no such method.</summary>
    internal static bool Call(Component c, string name, object arg)
    {
      MethodInfo m = FindMethod(c.GetType(), name, 1);
      object[] args = null;
      if (m != null && (arg == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) args = new[] { arg };
      else m = FindMethod(c.GetType(), name, 0);
      if (m == null) return false;
      try
      {
        object r = m.Invoke(c, args);
        if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
      }
      catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
      return true;
    }

    static IEnumerable<MonoBehaviour> Behaviours()
    {
      return LiveComponents.OfType<MonoBehaviour>();
    }
    static IEnumerable<MonoBehaviour> Running()
    {
      return Behaviours().Where(b => !b.destroyed && b.awoken && b.enabled && b.owner.activeInHierarchy);
    }

    // ---- frames
    public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
    public static void RunSeconds(float seconds) { Run(Mathf.CeilToInt(seconds / FrameTime)); }

    public static void Step()
    {
      Time.frameCount++;
      Time.unscaledDeltaTime = FrameTime;
      Time.unscaledTime += FrameTime;
      Time.deltaTime = FrameTime * Time.timeScale;

      fixedAccumulator += Time.deltaTime;
      float frameDelta = Time.deltaTime, frameStart = lastFrameTime = Time.time;
      while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
      {
        fixedAccumulator -= Time.fixedDeltaTime;
        Time.time += Time.fixedDeltaTime;
        Time.deltaTime = Time.fixedDeltaTime;
        foreach (MonoBehaviour b in Running()) if (!b.destroyed) Call(b, "FixedUpdate", null);
        Physics.Step(Time.fixedDeltaTime);
        RunCoroutines("fixed");
      }
      Time.time = frameStart + frameDelta;
      Time.deltaTime = frameDelta;
      Time.smoothDeltaTime = frameDelta;

      foreach (MonoBehaviour b in Running()) if (!b.started && !b.destroyed && b.enabled) { b.started = true; Call(b, "Start", null); }
      MouseMessages();
      foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed) Call(b, "Update", null);
      RunCoroutines("update");
      RunTimers();
      foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed) Call(b, "LateUpdate", null);
      foreach (MonoBehaviour b in Running()) if (b.started && !b.destroyed) Call(b, "OnGUI", null);
      RunCoroutines("end");

      foreach (var d in destroyQueue.Where(d => d.when <= Time.time + 1e-5f).ToList()) { destroyQueue.Remove(d); DestroyNow(d.obj); }

      if (pendingAsync != null) pendingAsync.Tick();
      if (pendingScene >= 0) { int s = pendingScene; pendingScene = -1; LoadNow(s, true); }
    }

    /// <summary>OnMouseDown to the nearest collider under the mouse in an enabled camera's view as the button goes down;
    /// OnMouseUp to that collider's object as it comes up.</summary>
    static void MouseMessages()
    {
      // Only OnMouseDown and OnMouseUp are sent here; Unity also sends OnMouseEnter, OnMouseOver,
      // OnMouseExit, OnMouseDrag and OnMouseUpAsButton.
      if (Input.GetMouseButtonDown(0))
      {
        float nearest = float.MaxValue;
        mouseDown = null;
        foreach (Camera cam in LiveComponents.OfType<Camera>().Where(c => c.enabled).ToList())
          if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, 1000f) && hit.distance < nearest) { nearest = hit.distance; mouseDown = hit.collider; }
        if (mouseDown != null) mouseDown.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
      }
      if (Input.GetMouseButtonUp(0) && mouseDown != null)
      {
        Collider pressed = mouseDown;
        mouseDown = null;
        pressed.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
      }
    }

    static void RunCoroutines(string phase)
    {
      foreach (MonoBehaviour b in Behaviours())
        foreach (Coroutine c in b.coroutines.ToList())
          if (c.Ready(phase) && !b.destroyed && b.owner.activeInHierarchy) c.Advance();
    }

    static void RunTimers()
    {
      invokers.RemoveWhere(b => b.destroyed || b.invokes.Count == 0);
      foreach (MonoBehaviour b in invokers.ToList())
        foreach (Timer t in b.invokes.ToList())
        {
          if (t.due > Time.time + 1e-5f || !b.invokes.Contains(t)) continue;
          if (t.repeat > 0f) t.due += t.repeat; else b.invokes.Remove(t);
          if (!Call(b, t.method, null)) Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + t.method + " couldn't be called.");
        }
      foreach (Timer t in animationEvents.ToList())
      {
        if (t.target.destroyed) { animationEvents.Remove(t); continue; }
        if (t.due > Time.time + 1e-5f) continue;
        animationEvents.Remove(t);
        if (t.target.gameObject.activeInHierarchy) t.target.SendMessage(t.method, SendMessageOptions.DontRequireReceiver);
      }
    }

    // ---- host input and screen
    public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
    public static void SetKey(KeyCode key, bool down) { if (down) Input.keys.Add(key); else Input.keys.Remove(key); }
    public static void Click(Vector2 screenPoint) { Input.mousePosition = screenPoint; Input.clickFrame = Time.frameCount + 1; }
    public static void Release(Vector2 screenPoint) { Input.mousePosition = screenPoint; Input.releaseFrame = Time.frameCount + 1; }
    public static void SetTouches(params Touch[] touches) { Input.touches = touches; }

    /// <summary>Destroys every object and clears the engine's state, for a fresh start in the same process.</summary>
    public static void Reset(string dataPath)
    {
      foreach (GameObject go in AllObjects.ToList()) DestroyNow(go);
      AllObjects.Clear(); invokers.Clear(); scenes.Clear(); destroyQueue.Clear(); deferred.Clear(); animationEvents.Clear(); Printed.Clear();
      pendingScene = -1; pendingAsync = null; fixedAccumulator = lastFrameTime = 0f; mouseDown = null;
      Time.time = Time.unscaledTime = 0f; Time.frameCount = 0; Time.timeScale = 1f;
      Input.keys.Clear(); Input.touches = new Touch[0]; Input.clickFrame = Input.releaseFrame = -1;
      Physics.Reset(); Audio.Reset();
      SetScreen(1280, 720);
      Application.persistentDataPath = dataPath;
      Application.urls.Clear();
      PlayerPrefs.Load();
    }
  }
}
