// Stand-in for the game engine (not the engine itself): camera conversions, plain physics,
// animation placeholders and the art and sound parts that keep their values and draw or play
// nothing.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        public static Camera main => Engine.AllObjects()
            .Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        float aspect => (float)Screen.width / Screen.height;

        // The view is orthographic: the screen maps onto a box of 2 x orthographicSize in height
        // around the camera's position.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            // Camera rotation and fieldOfView are ignored, and v.z is added to the camera's z,
            // while Unity uses the camera's projection and treats z as the distance along its view
            // direction.
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - 0.5f) * 2f * orthographicSize * aspect, p.y + (v.y - 0.5f) * 2f * orthographicSize, p.z + v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));

        public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public bool isKinematic;
        public float mass = 1f;

        /// <summary>
        /// Velocity changes at once here, while Unity's default force mode applies the force during
        /// the next physics step.
        /// </summary>
        public void AddForce(Vector3 force) => velocity += force / mass * Engine.FrameStep;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
    }

    public class SphereCollider : Collider { public float radius = 0.5f; }

    public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }

    public class Collision
    {
        public Collider collider { get; }
        internal Collision(Collider other) { collider = other; }
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider ? collider.transform : null;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Simulate never turns a body by its angularVelocity, unlike Unity's physics.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy).ToList())
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb && !rb.isKinematic)
                {
                    if (rb.useGravity) rb.velocity += gravity * dt;
                    go.transform.position += rb.velocity * dt;
                }
                Rigidbody2D rb2 = go.GetComponent<Rigidbody2D>();
                // A Rigidbody2D only moves by its velocity here and never falls, while Unity's 2D
                // bodies fall under gravity by default.
                if (rb2) go.transform.position += (Vector3)(rb2.velocity * dt);
            }
        }

        static Vector3 Center(Collider c) => c.transform.position + c.center;

        static Vector3 Closest(BoxCollider b, Vector3 p)
        {
            Vector3 c = Center(b), h = b.size / 2f;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        // Spheres and axis-aligned boxes; rotation and scale are not taken into account.
        internal static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider sa && b is SphereCollider sb)
                return Vector3.Distance(Center(sa), Center(sb)) <= sa.radius + sb.radius;
            if (a is BoxCollider ba && b is BoxCollider bb)
            {
                Vector3 d = Center(ba) - Center(bb), s = (ba.size + bb.size) / 2f;
                return Math.Abs(d.x) <= s.x && Math.Abs(d.y) <= s.y && Math.Abs(d.z) <= s.z;
            }
            SphereCollider sphere = a as SphereCollider ?? b as SphereCollider;
            BoxCollider box = a as BoxCollider ?? b as BoxCollider;
            if (sphere == null || box == null) return false;
            return Vector3.Distance(Closest(box, Center(sphere)), Center(sphere)) <= sphere.radius;
        }

        static float? Hit(Collider c, Vector3 o, Vector3 d)
        {
            if (c is SphereCollider s)
            {
                Vector3 m = o - Center(s);
                float b = Vector3.Dot(m, d), q = Vector3.Dot(m, m) - s.radius * s.radius;
                if (q > 0f && b > 0f) return null;
                float disc = b * b - q;
                if (disc < 0f) return null;
                // A ray that starts inside a sphere here, or inside a box (tmin stays 0), reports
                // a hit at distance 0, while Unity's Physics.Raycast does not detect colliders
                // that contain its origin.
                return Math.Max(0f, -b - (float)Math.Sqrt(disc));
            }
            if (c is BoxCollider box)
            {
                Vector3 lo = Center(box) - box.size / 2f, hi = Center(box) + box.size / 2f;
                float tmin = 0f, tmax = float.MaxValue;
                float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, ll = { lo.x, lo.y, lo.z }, hh = { hi.x, hi.y, hi.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(dd[i]) < 1e-8f) { if (oo[i] < ll[i] || oo[i] > hh[i]) return null; continue; }
                    float t1 = (ll[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                    tmin = Math.Max(tmin, Math.Min(t1, t2));
                    tmax = Math.Min(tmax, Math.Max(t1, t2));
                    if (tmin > tmax) return null;
                }
                return tmin;
            }
            return null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (GameObject go in Engine.AllObjects().Where(g => g.activeInHierarchy))
                foreach (Collider c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    float? t = Hit(c, origin, d);
                    if (t.HasValue && t.Value <= best)
                    {
                        best = t.Value;
                        hitInfo = new RaycastHit { collider = c, distance = t.Value, point = origin + d * t.Value };
                    }
                }
            return hitInfo.collider != null;
        }
    }

    public class Collider2D : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }

    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform => collider ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        static bool Holds(Collider2D c, Vector2 p)
        {
            Vector2 at = c.transform.position;
            if (c is CircleCollider2D circle) return Vector2.Distance(at, p) <= circle.radius;
            if (c is BoxCollider2D box) return Math.Abs(p.x - at.x) <= box.size.x / 2f && Math.Abs(p.y - at.y) <= box.size.y / 2f;
            return false;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 pa = a.transform.position, pb = b.transform.position;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb) return Vector2.Distance(pa, pb) <= ca.radius + cb.radius;
            Vector2 ha = a is BoxCollider2D xa ? xa.size * 0.5f : new Vector2(((CircleCollider2D)a).radius, ((CircleCollider2D)a).radius);
            Vector2 hb = b is BoxCollider2D xb ? xb.size * 0.5f : new Vector2(((CircleCollider2D)b).radius, ((CircleCollider2D)b).radius);
            return Math.Abs(pa.x - pb.x) <= ha.x + hb.x && Math.Abs(pa.y - pb.y) <= ha.y + hb.y;
        }

        // The first collider that holds the ray's start, or that the ray crosses within its length
        // (tested in small steps).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            var all = Engine.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            float len = Vector2.Distance(direction, new Vector2(0, 0));
            int steps = len > 0f ? 200 : 0;
            for (int i = 0; i <= steps; i++)
            {
                // Samples lie distance/200 apart along the ray, so a cast of length 10 checks
                // every 0.05 units and can step over a thinner collider that Unity's exact cast
                // would hit.
                Vector2 p = steps == 0 ? origin : origin + direction * (distance * i / steps / len);
                Collider2D hit = all.FirstOrDefault(c => Holds(c, p));
                if (hit != null) return new RaycastHit2D { collider = hit, point = p };
            }
            return default;
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        string playing;
        float endsAt;

        public void AddClip(AnimationClip c) { clips.Add(c); if (clip == null) clip = c; }
        public AnimationClip GetClip(string name) => clips.FirstOrDefault(c => c.name == name);
        public bool IsPlaying(string name) => playing == name && Time.time < endsAt;

        public bool Play() => clip != null && Play(clip.name);

        public bool Play(string name)
        {
            AnimationClip c = GetClip(name);
            if (c == null) return false;
            playing = name;
            endsAt = Time.time + c.length;
            return true;
        }

        public void PlayQueued(string name)
        {
            AnimationClip c = GetClip(name);
            if (c == null) return;
            float start = Time.time < endsAt ? endsAt : Time.time;
            playing = name;
            endsAt = start + c.length;
        }
    }

    public struct AnimatorStateInfo { public float length; }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public float stateLength = 1f;
        /// <summary>
        /// layerIndex is ignored, and the length is always the stateLength field, not the length of
        /// a playing state as in Unity.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public void Play() { }
        public void PlayOneShot(AudioClip c) { }
    }

    public class Sprite : Object { }
    public class Texture : Object { public int width = 32, height = 32; }
    public class Texture2D : Texture { }
    /// <summary>
    /// Any name gives a new shader here, while Unity returns null for a shader it cannot find.
    /// </summary>
    public class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public class Material : Object { public Material(Shader shader) { } }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public class LineRenderer : Behaviour
    {
        public Material material;
        public void SetColors(Color start, Color end) { }
        public void SetWidth(float start, float end) { }
        public void SetVertexCount(int count) { }
        public void SetPosition(int index, Vector3 position) { }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
    }
}
