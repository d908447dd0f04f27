// Stands in for Unity's physics: axis-aligned collider bounds, raycasts, trigger and collision messages, and
// rigidbodies that move by their velocity under gravity, and joints that hold a body to its parent (no solver).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
  public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

  public class Collider : Component
  {
    bool enabledField = true;
    public bool enabled { get { return enabledField; } set { enabledField = value; } }
    public bool isTrigger { get; set; }
    public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
    protected virtual Vector3 LocalCenter { get { return Vector3.zero; } }
    protected virtual Vector3 LocalSize { get { return Vector3.one; } }
    public Bounds bounds
    {
      get
      {
        Vector3 s = transform.lossyScale;
        // The size ignores rotation, so a rotated collider keeps its unrotated extents, while
        // Unity's bounds grow to enclose the rotated shape. A sphere here also scales each axis
        // separately, where Unity scales its radius by the largest axis.
        Vector3 size = Vector3.Scale(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)), LocalSize);
        return new Bounds(transform.position + transform.rotation * Vector3.Scale(s, LocalCenter), size);
      }
    }
    internal bool Live { get { return !destroyed && enabledField && owner.activeInHierarchy && !owner.isAsset; } }
  }

  public class BoxCollider : Collider
  {
    public Vector3 center { get; set; }
    public Vector3 size { get; set; } = Vector3.one;
    protected override Vector3 LocalCenter { get { return center; } }
    protected override Vector3 LocalSize { get { return size; } }
  }

  public class SphereCollider : Collider
  {
    public Vector3 center { get; set; }
    public float radius { get; set; } = 0.5f;
    protected override Vector3 LocalCenter { get { return center; } }
    protected override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }
  }

  /// <summary>
  /// Its bounds are always a unit cube at the object, not its mesh as in Unity.
  /// </summary>
  public class MeshCollider : Collider { }

  public class Rigidbody : Component
  {
    public Vector3 velocity { get; set; }
    public Vector3 angularVelocity { get; set; }
    public bool isKinematic { get; set; }
    public bool useGravity { get; set; } = true;
    public float mass { get; set; } = 1f;
    public Vector3 centerOfMass { get; set; }
    public Vector3 position { get { return transform.position; } set { transform.position = value; } }
    /// <summary>
    /// This moves the transform at once, whereas Unity moves the body during the next physics step.
    /// </summary>
    public void MovePosition(Vector3 p) { transform.position = p; }
    public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
    /// <summary>The velocity that forces added since the last physics step (what a joint swings by).</summary>
    internal Vector3 pushed;
    public void AddForce(Vector3 force, ForceMode mode)
    {
      if (isKinematic) return;
      Vector3 before = velocity;
      // Every mode changes the velocity at once, instead of at the next physics step as in Unity.
      switch (mode)
      {
        case ForceMode.Force: velocity += force / mass * Time.fixedDeltaTime; break;
        case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
        case ForceMode.Impulse: velocity += force / mass; break;
        default: velocity += force; break;
      }
      pushed += velocity - before;
    }
    public void AddExplosionForce(float force, Vector3 explosionPosition, float radius) { AddExplosionForce(force, explosionPosition, radius, 0f, ForceMode.Force); }
    public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier) { AddExplosionForce(force, explosionPosition, radius, upwardsModifier, ForceMode.Force); }
    public void AddExplosionForce(float force, Vector3 explosionPosition, float radius, float upwardsModifier, ForceMode mode)
    {
      Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
      Vector3 d = transform.position - from;
      float distance = d.magnitude;
      if (radius > 0f && distance > radius) return;
      float falloff = radius > 0f ? 1f - distance / radius : 1f;
      AddForce((distance > 0f ? d / distance : Vector3.up) * force * falloff, mode);
    }
    internal void Integrate(float dt)
    {
      if (isKinematic) return;
      if (useGravity) velocity += Physics.gravity * dt;
      transform.position += velocity * dt;
      if (angularVelocity != Vector3.zero) transform.rotation = Quaternion.Euler(angularVelocity * Mathf.Rad2Deg * dt) * transform.rotation;
    }
  }

  /// <summary>Holds a non-kinematic body near its resting place under its parent: the body moves with the parent and
  /// its velocity reports that motion; a force swings it out and a damped spring pulls it back. Like a solver's
  /// joint, it overrides velocities set directly.</summary>
  public class Joint : Component
  {
    const float Stiffness = 4f, Damping = 2f;
    bool held;
    Vector3 rest, anchor, anchorVelocity, swing;
    float anchorTime;

    Vector3 Anchor()
    {
      Transform p = transform.parent;
      return p == null ? rest : p.position + p.rotation * Vector3.Scale(p.lossyScale, rest);
    }

    internal void Hold(Rigidbody body, float dt)
    {
      if (!held) { held = true; rest = transform.localPosition; anchor = Anchor(); anchorTime = Host.lastFrameTime; }
      Vector3 now = Anchor();
      // The parent moves in frames: its speed is measured between the frames it moved in.
      if (Host.lastFrameTime > anchorTime) { anchorVelocity = (now - anchor) / (Host.lastFrameTime - anchorTime); anchor = now; anchorTime = Host.lastFrameTime; }
      Vector3 offset = transform.position - now;
      swing += body.pushed + (-Stiffness * offset - Damping * swing) * dt;
      body.pushed = Vector3.zero;
      transform.position = now + offset + swing * dt;
      body.velocity = anchorVelocity + swing;
    }
  }

  public class FixedJoint : Joint { }
  public class CharacterJoint : Joint { }

  public struct ContactPoint { public Vector3 point { get; internal set; } public Vector3 normal { get; internal set; } }

  public class Collision
  {
    public Collider collider { get; internal set; }
    public GameObject gameObject { get { return collider.gameObject; } }
    public Transform transform { get { return collider.transform; } }
    public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    public Vector3 relativeVelocity { get; internal set; }
    public ContactPoint[] contacts { get; internal set; }
  }

  public struct RaycastHit
  {
    public Vector3 point { get; internal set; }
    public Vector3 normal { get; internal set; }
    public float distance { get; internal set; }
    public Collider collider { get; internal set; }
    public Transform transform { get { return collider == null ? null : collider.transform; } }
    public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
  }

  public static class Physics
  {
    public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    public const int DefaultRaycastLayers = -5;
    /// <summary>The default material's friction, which slows a body sliding on a solid.</summary>
    const float Friction = 0.6f;
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    internal static void Reset() { touching.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

    static IEnumerable<Collider> Colliders()
    {
      return Host.LiveComponents.OfType<Collider>().Where(c => c.enabled && !c.destroyed);
    }

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
    {
      return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, query);
    }
    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
    {
      return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask, query);
    }
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, QueryTriggerInteraction query = QueryTriggerInteraction.UseGlobal)
    {
      hitInfo = new RaycastHit();
      var ray = new Ray(origin, direction);
      float best = float.MaxValue;
      foreach (Collider c in Colliders())
      {
        if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
        if (c.isTrigger && query == QueryTriggerInteraction.Ignore) continue;
        // Hits are tested against the axis-aligned bounds, not against the collider's real shape
        // as in Unity.
        if (c.bounds.IntersectRay(ray, out float d) && d >= 0f && d <= maxDistance && d < best)
        {
          best = d;
          // The normal is the reversed ray direction, where Unity gives the surface normal at the
          // hit point.
          hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
        }
      }
      return hitInfo.collider != null;
    }

    /// <summary>One physics step: bodies move, then overlapping pairs get their enter, stay and exit messages.</summary>
    internal static void Step(float dt)
    {
      List<Collider> statics = null;
      foreach (Rigidbody body in Host.LiveComponents.OfType<Rigidbody>().ToList())
        if (!body.destroyed)
        {
          // A joint holds the body to its parent transform, not to a connectedBody as a Unity
          // joint does, and no solver constrains it.
          Joint joint = body.isKinematic ? null : body.GetComponent<Joint>();
          if (joint != null) { joint.Hold(body, dt); continue; }
          float y = body.transform.position.y;
          body.Integrate(dt);
          if (!body.isKinematic && body.velocity.y < 0f) Land(body, y - body.transform.position.y, dt, statics ?? (statics = Colliders().Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList()));
        }

      List<Collider> all = Colliders().ToList();
      // Bodies and bounds are taken once per step, not once per pair.
      Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
      Bounds[] bounds = all.Select(c => c.bounds).ToArray();
      var now = new HashSet<(Collider, Collider)>();
      for (int i = 0; i < all.Count; i++)
        for (int j = i + 1; j < all.Count; j++)
        {
          Collider a = all[i], b = all[j];
          Rigidbody ra = bodies[i], rb = bodies[j];
          if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
          if (bounds[i].Intersects(bounds[j])) now.Add((a, b));
        }
      // Solid pairs get only enter messages here, with no OnCollisionStay or OnCollisionExit,
      // which Unity sends.
      foreach (var pair in now)
      {
        if (!pair.Item1.Live || !pair.Item2.Live) continue;
        bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
        if (!touching.Contains(pair))
        {
          if (trigger) { Send(pair.Item1, "OnTriggerEnter", pair.Item2); Send(pair.Item2, "OnTriggerEnter", pair.Item1); }
          else { Send(pair.Item1, "OnCollisionEnter", Hit(pair.Item2, pair.Item1)); Send(pair.Item2, "OnCollisionEnter", Hit(pair.Item1, pair.Item2)); }
        }
        else if (trigger) { Send(pair.Item1, "OnTriggerStay", pair.Item2); Send(pair.Item2, "OnTriggerStay", pair.Item1); }
      }
      foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
        if (pair.Item1.isTrigger || pair.Item2.isTrigger)
        {
          if (!pair.Item1.destroyed && !pair.Item2.destroyed) { Send(pair.Item1, "OnTriggerExit", pair.Item2); Send(pair.Item2, "OnTriggerExit", pair.Item1); }
        }
      touching = now;
    }

    /// <summary>Resting contact: a falling body whose solid collider crossed the top of a static solid collider this step stays on it,
    /// and friction slows its slide on it until it stops.</summary>
    static void Land(Rigidbody body, float drop, float dt, List<Collider> statics)
    {
      foreach (Collider own in body.GetComponents<Collider>())
      {
        if (own.isTrigger || !own.Live) continue;
        Bounds b = own.bounds;
        foreach (Collider c in statics)
        {
          Bounds g = c.bounds;
          if (b.min.y > g.max.y || b.min.y + drop < g.max.y - 1e-4f || b.max.x <= g.min.x || b.min.x >= g.max.x || b.max.z <= g.min.z || b.min.z >= g.max.z) continue;
          body.transform.position += Vector3.up * (g.max.y - b.min.y);
          body.velocity = Vector3.MoveTowards(new Vector3(body.velocity.x, 0f, body.velocity.z), Vector3.zero, Friction * gravity.magnitude * dt);
          return;
        }
      }
    }

    static Collision Hit(Collider other, Collider self)
    {
      Vector3 va = other.attachedRigidbody != null ? other.attachedRigidbody.velocity : Vector3.zero;
      Vector3 vb = self.attachedRigidbody != null ? self.attachedRigidbody.velocity : Vector3.zero;
      Bounds ob = other.bounds;
      return new Collision { collider = other, relativeVelocity = va - vb, contacts = new[] { new ContactPoint { point = Clamp(self.bounds.center, ob), normal = (self.bounds.center - ob.center).normalized } } };
    }

    static Vector3 Clamp(Vector3 p, Bounds b) { return new Vector3(Mathf.Clamp(p.x, b.min.x, b.max.x), Mathf.Clamp(p.y, b.min.y, b.max.y), Mathf.Clamp(p.z, b.min.z, b.max.z)); }

    /// <summary>The message goes to the collider's object and, when its rigidbody sits on another object, to that one too.</summary>
    static void Send(Collider c, string message, object arg)
    {
      if (c.destroyed || !c.gameObject.activeInHierarchy) return;
      // Disabled behaviours get no message here, unlike Unity, which sends collision and trigger
      // events to disabled MonoBehaviours too.
      foreach (MonoBehaviour b in c.gameObject.GetComponents<MonoBehaviour>()) if (b.enabled && !b.destroyed) Host.Call(b, message, arg);
      Rigidbody body = c.attachedRigidbody;
      if (body != null && body.gameObject != c.gameObject)
        foreach (MonoBehaviour b in body.gameObject.GetComponents<MonoBehaviour>()) if (b.enabled && !b.destroyed) Host.Call(b, message, arg);
    }
  }
}
