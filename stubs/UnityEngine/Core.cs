// Stands in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, messages, coroutines, Invoke, SendMessage, deferred Destroy, Instantiate and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  [Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
  public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
  public enum Space { World, Self }

  [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
  [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

  public class Object
  {
    static int nextId;
    internal readonly int id = ++nextId;
    internal bool destroyed;
    public string name { get; set; }
    public HideFlags hideFlags { get; set; }

    public override string ToString() { return name + " (" + GetType().Name + ")"; }

    static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
    public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
    public override int GetHashCode() { return id; }
    public static implicit operator bool(Object o) { return !IsNull(o); }

    public static void Destroy(Object obj) { Destroy(obj, 0f); }
    public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Host.ScheduleDestroy(obj, Time.time + t); }
    public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Host.DestroyNow(obj); }
    public static void DontDestroyOnLoad(Object target)
    {
      // A non-root object is skipped here without any message, unlike Unity, which logs a warning
      // when DontDestroyOnLoad is given an object that has a parent.
      GameObject go = target as GameObject ?? (target as Component)?.gameObject;
      if (go != null && go.transform.parent == null) go.keep = true;
    }

    public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
    /// <summary>
    /// Only components are searched, so asking for GameObject gives an empty array here, while
    /// Unity returns the active GameObjects.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object
    {
      return Host.LiveComponents.OfType<T>().ToArray();
    }

    public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original, null); }
    public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Host.Clone(original, parent); }
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
      T copy = (T)Host.Clone(original, null, position, rotation);
      return copy;
    }
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
    {
      return (T)Host.Clone(original, parent, position, rotation);
    }
  }

  public sealed class GameObject : Object
  {
    internal readonly List<Component> components = new List<Component>();
    internal bool activeSelfField = true, keep, asset;
    string tagField = "Untagged";
    /// <summary>
    /// Any int is kept as the layer here; Unity allows only layers 0 to 31 and reports an error for
    /// others.
    /// </summary>
    public int layer { get; set; }
    public Transform transform { get; private set; }

    public GameObject() : this("New Game Object") { }
    public GameObject(string name, params Type[] components)
    {
      this.name = name;
      transform = new Transform();
      transform.Attach(this);
      this.components.Add(transform);
      Host.Register(this);
      foreach (Type t in components) AddComponent(t);
    }

    public GameObject gameObject { get { return this; } }
    /// <summary>
    /// Any string is accepted as a tag here, and CompareTag never complains; Unity throws when
    /// assigning a tag that is not defined in its tag manager and logs an error when comparing
    /// against one.
    /// </summary>
    public string tag { get { return tagField; } set { tagField = value; } }
    public bool CompareTag(string t) { return tagField == t; }
    public bool activeSelf { get { return activeSelfField; } }
    public bool activeInHierarchy { get { return !destroyed && activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
    internal GameObject root { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject; } }
    internal bool isAsset { get { return root.asset; } }

    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
    public Component AddComponent(Type type)
    {
      Component c = (Component)Activator.CreateInstance(type, true);
      c.Attach(this);
      components.Add(c);
      Host.Awaken(c);
      return c;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
    public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
    public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
    public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
      var list = new List<T>();
      Collect(this, includeInactive, list);
      return list.ToArray();
    }
    static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
    {
      if (!includeInactive && !go.activeSelfField) return;
      list.AddRange(go.components.OfType<T>());
      foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, list);
    }
    public T GetComponentInParent<T>()
    {
      for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
      return default(T);
    }

    public void SetActive(bool value)
    {
      if (activeSelfField == value) return;
      bool was = activeInHierarchy;
      activeSelfField = value;
      if (was != activeInHierarchy) Host.ActiveChanged(this, !was);
    }

    public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
    public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
    public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
    public void SendMessage(string methodName, object value, SendMessageOptions options)
    {
      bool received = false;
      foreach (Component c in components.ToArray())
        if (c is MonoBehaviour && !c.destroyed) received |= Host.Call(c, methodName, value);
      if (!received && options == SendMessageOptions.RequireReceiver)
        Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
    }

    public static GameObject Find(string name) { return Host.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.isAsset); }
    public static GameObject FindGameObjectWithTag(string tag) { return Host.AllObjects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy && !g.isAsset); }
  }

  public class Component : Object
  {
    internal GameObject owner;
    internal bool awoken;
    /// <summary>
    /// The name is copied once, when the component is attached, so a later rename of the GameObject
    /// or of the component leaves the other unchanged; in Unity a component's name always reads and
    /// writes its GameObject's name.
    /// </summary>
    internal virtual void Attach(GameObject go) { owner = go; name = go.name; }
    internal virtual void ResetCopy() { awoken = false; }
    public GameObject gameObject { get { return owner; } }
    public Transform transform { get { return owner.transform; } }
    public string tag { get { return owner.tag; } set { owner.tag = value; } }
    public bool CompareTag(string t) { return owner.CompareTag(t); }
    public T GetComponent<T>() { return owner.GetComponent<T>(); }
    public Component GetComponent(Type type) { return owner.GetComponent(type); }
    public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
    public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
    public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
    public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
    public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
    public void SendMessage(string methodName) { owner.SendMessage(methodName); }
    public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
    public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
  }

  public class Behaviour : Component
  {
    bool enabledField = true;
    public bool enabled
    {
      get { return enabledField; }
      set
      {
        if (enabledField == value) return;
        enabledField = value;
        if (awoken && owner.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable", null);
      }
    }
    public bool isActiveAndEnabled { get { return enabledField && owner.activeInHierarchy; } }
  }

  public class MonoBehaviour : Behaviour
  {
    internal bool started;
    internal List<Coroutine> coroutines = new List<Coroutine>();
    internal List<Host.Timer> invokes = new List<Host.Timer>();
    internal override void ResetCopy() { base.ResetCopy(); started = false; coroutines = new List<Coroutine>(); invokes = new List<Host.Timer>(); }

    public static void print(object message) { Debug.Log(message); }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
      if (!owner.activeInHierarchy)
      {
        Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
        return null;
      }
      var co = new Coroutine(this, routine);
      coroutines.Add(co);
      co.Advance();
      return co;
    }
    public Coroutine StartCoroutine(string methodName)
    {
      return StartCoroutine((IEnumerator)Host.FindMethod(GetType(), methodName, 0).Invoke(this, null));
    }
    public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
    public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in coroutines.ToArray()) if (c.Root == routine) c.Stop(); }
    public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToArray()) c.Stop(); coroutines.Clear(); }

    public void Invoke(string methodName, float time) { Host.invokers.Add(this); invokes.Add(new Host.Timer(this, methodName, Time.time + time, -1f)); }
    public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokers.Add(this); invokes.Add(new Host.Timer(this, methodName, Time.time + time, repeatRate)); }
    public void CancelInvoke() { invokes.Clear(); }
    public void CancelInvoke(string methodName) { invokes.RemoveAll(t => t.method == methodName); }
    public bool IsInvoking(string methodName) { return invokes.Any(t => t.method == methodName); }
    public bool IsInvoking() { return invokes.Count > 0; }
  }

  public class YieldInstruction { }
  /// <summary>
  /// Unity's CustomYieldInstruction is abstract and keeps a coroutine waiting while keepWaiting is
  /// true; this empty class is not an enumerator and has no keepWaiting, so yielding an instance
  /// that adds neither only waits one frame, like any other unknown value.
  /// </summary>
  public class CustomYieldInstruction : YieldInstruction { }
  public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
  public sealed class WaitForFixedUpdate : YieldInstruction { }
  public sealed class WaitForEndOfFrame : YieldInstruction { }

  /// <summary>A running coroutine: a stack of enumerators and what the top one waits for.</summary>
  public sealed class Coroutine : YieldInstruction
  {
    readonly MonoBehaviour owner;
    readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal readonly IEnumerator Root;
    internal object wait;
    internal float resumeTime;
    internal int yieldFrame;
    internal bool done;

    internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; Root = routine; stack.Push(routine); }

    internal void Stop() { done = true; owner.coroutines.Remove(this); }

    /// <summary>True when what the coroutine waits for is over in the given phase.</summary>
    internal bool Ready(string phase)
    {
      if (done) return false;
      if (wait is WaitForFixedUpdate) return phase == "fixed";
      if (wait is WaitForEndOfFrame) return phase == "end";
      if (phase != "update") return false;
      if (wait is Coroutine c) return c.done;
      if (wait is AsyncOperation op) return op.isDone;
      if (wait is WaitForSeconds) return Time.time >= resumeTime && Time.frameCount > yieldFrame;
      return Time.frameCount > yieldFrame;
    }

    internal void Advance()
    {
      while (!done)
      {
        IEnumerator top = stack.Peek();
        bool moved;
        try { moved = top.MoveNext(); }
        catch (Exception e) { Debug.LogException(e); Stop(); return; }
        if (done) return;
        if (!moved)
        {
          stack.Pop();
          if (stack.Count == 0) { Stop(); return; }
          continue;
        }
        object y = top.Current;
        if (y is IEnumerator nested) { stack.Push(nested); continue; }
        wait = y;
        yieldFrame = Time.frameCount;
        if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
        return;
      }
    }
  }

  public class Transform : Component, IEnumerable
  {
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentField;
    Vector3 localPos;
    Quaternion localRot = Quaternion.identity;
    Vector3 localScl = Vector3.one;

    internal override void ResetCopy() { base.ResetCopy(); }

    public Transform parent { get { return parentField; } set { SetParent(value, true); } }
    public void SetParent(Transform p) { SetParent(p, true); }
    public void SetParent(Transform p, bool worldPositionStays)
    {
      Host.version++;
      Vector3 pos = position; Quaternion rot = rotation;
      bool was = owner.activeInHierarchy;
      if (parentField != null) parentField.children.Remove(this);
      parentField = p;
      if (p != null) { p.children.Add(this); owner.keep = false; }
      if (worldPositionStays) { position = pos; rotation = rot; }
      if (was != owner.activeInHierarchy) Host.ActiveChanged(owner, !was);
    }
    internal void SetParentRaw(Transform p) { Host.version++; parentField = p; if (p != null) p.children.Add(this); }

    public int childCount { get { return children.Count; } }
    /// <summary>
    /// Only direct children are matched, by name; Unity's Transform.Find also follows paths such as
    /// "a/b" down several levels.
    /// </summary>
    public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n || c.gameObject.name == n); }
    public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    public Transform root { get { return owner.root.transform; } }

    public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
    public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
    public Vector3 localScale { get { return localScl; } set { localScl = value; } }
    public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

    public Vector3 lossyScale { get { return parentField == null ? localScl : Vector3.Scale(parentField.lossyScale, localScl); } }
    public Quaternion rotation
    {
      get { return parentField == null ? localRot : parentField.rotation * localRot; }
      set { localRot = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value; }
    }
    public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
    public Vector3 position
    {
      get { return parentField == null ? localPos : parentField.TransformPoint(localPos); }
      set { localPos = parentField == null ? value : parentField.InverseTransformPoint(value); }
    }

    public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
    public Vector3 InverseTransformPoint(Vector3 p)
    {
      Vector3 s = lossyScale, q = Quaternion.Inverse(rotation) * (p - position);
      return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
    }

    public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
    public Vector3 right { get { return rotation * Vector3.right; } }
    public Vector3 up { get { return rotation * Vector3.up; } }

    public void Translate(Vector3 t) { Translate(t, Space.Self); }
    public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }
    public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    public void Rotate(Vector3 euler) { Rotate(euler.x, euler.y, euler.z); }
    public void Rotate(float x, float y, float z) { localRot = localRot * Quaternion.Euler(x, y, z); }
    public void Rotate(float x, float y, float z, Space space)
    {
      if (space == Space.Self) Rotate(x, y, z); else rotation = Quaternion.Euler(x, y, z) * rotation;
    }
    public void LookAt(Transform target) { LookAt(target.position); }
    public void LookAt(Vector3 worldPosition)
    {
      Vector3 d = worldPosition - position;
      if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d);
    }
  }
}
