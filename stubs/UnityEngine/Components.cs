// The Unity engine's stand-in: renderers, materials, textures, audio, cameras, colliders, rigidbodies, particles, navigation, physics queries and trigger contacts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; set; } = 2;
        public int height { get; set; } = 2;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_props = new Dictionary<string, object>();
        public Material(Material source) { if (source != null) { name = source.name; foreach (var kv in source.m_props) m_props[kv.Key] = kv.Value; } }
        internal Material() { }
        public Texture mainTexture { get { return m_props.TryGetValue("_MainTex", out object t) ? t as Texture : null; } set { m_props["_MainTex"] = value; } }
        /// <summary>
        /// Only properties set on this material count, so a fresh one has none, whereas Unity
        /// answers from the shader's property list.
        /// </summary>
        public bool HasProperty(string propertyName) { return m_props.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color c) { m_props[propertyName] = c; }
        public void SetTextureScale(string propertyName, Vector2 scale) { m_props[propertyName + "_ST"] = scale; }
    }

    public class Renderer : Component
    {
        Material m_shared;
        bool m_instanced;
        public bool enabled { get; set; } = true;
        /// <summary>Missing art: a renderer starts with a material holding a blank texture named after its object.</summary>
        public Material sharedMaterial
        {
            get { return m_shared ?? (m_shared = new Material { name = name, mainTexture = new Texture2D { name = name } }); }
            set { m_shared = value; m_instanced = false; }
        }
        /// <summary>This renderer's own copy of its material (made on first use, as in Unity).</summary>
        public Material material
        {
            get { if (!m_instanced) { m_shared = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" }; m_instanced = true; } return m_shared; }
            set { m_shared = value; m_instanced = true; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        readonly List<Vector3> m_points = new List<Vector3>();
        public void SetPosition(int index, Vector3 position)
        {
            while (m_points.Count <= index) m_points.Add(Vector3.zero);
            m_points[index] = position;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }
    /// <summary>Plays nothing; keeps the clip and settings, and "plays" for the clip's length on the frame clock.</summary>
    public class AudioSource : Behaviour
    {
        float m_start = float.NegativeInfinity;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get { return clip != null && (loop ? m_start > float.NegativeInfinity : Time.time - m_start < clip.length); } }
        public void Play() { m_start = Time.time; }
        public void Stop() { m_start = float.NegativeInfinity; }
    }
    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }
    /// <summary>A camera draws nothing; it keeps its settings and maps points between world, viewport and screen.</summary>
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.Live)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Component c in go.m_components) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        float aspect { get { return Screen.height == 0 ? 1f : (float)Screen.width / Screen.height; } }

        float HalfHeight(float z) { return orthographic ? orthographicSize : Math.Abs(z) * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = transform.InverseTransformPoint(position);
            float hh = HalfHeight(l.z), hw = hh * aspect;
            if (hh == 0f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(l.x / (2f * hw) + 0.5f, l.y / (2f * hh) + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float hh = HalfHeight(position.z), hw = hh * aspect;
            return transform.TransformPoint(new Vector3((position.x - 0.5f) * 2f * hw, (position.y - 0.5f) * 2f * hh, position.z));
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(near, far - near);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        /// <summary>
        /// Collider types other than BoxCollider get a zero-size box at the object's position, so
        /// rays and triggers meet them only at that point, not across the shape Unity would use.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public override Bounds bounds
        {
            // Rotation is ignored and the size is only scaled, whereas Unity's bounds enclose the
            // rotated box.
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); }
        }
    }
    public class Collision
    {
        public Collider collider { get; set; }
    }

    /// <summary>No physics runs: a rigidbody keeps its settings and the velocity its forces gave it.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Mass is taken as 1 and neither gravity nor drag is ever applied, whereas Unity's default
        /// force mode divides the force by the body's mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
        public void Sleep() { velocity = Vector3.zero; }
    }

    /// <summary>
    /// Rays against the colliders' boxes (Collider.bounds, axis-aligned) of active objects; no
    /// bodies are simulated. As in Unity, a collider the ray starts inside is not hit. Each fixed
    /// step a trigger collider and each collider whose box overlaps its own are sent
    /// OnTriggerEnter, then OnTriggerStay while they overlap, and OnTriggerExit once they part.
    /// </summary>
    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

        internal static void TriggerStep()
        {
            var now = new HashSet<(Collider, Collider)>();
            List<Collider> all = EngineHost.Live.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToList();
            // No rigidbody is needed on either side, unlike Unity, which sends trigger messages
            // only when one of the two colliders has a Rigidbody.
            foreach (Collider t in all.Where(c => c.isTrigger))
                foreach (Collider c in all)
                    if (c.gameObject != t.gameObject && !now.Contains((c, t)) && Overlap(t.bounds, c.bounds)) now.Add((t, c));
            foreach (var pair in now) Send(pair, s_touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in s_touching.Where(p => !now.Contains(p) && p.Item1.gameObject != null && p.Item2.gameObject != null)) Send(pair, "OnTriggerExit");
            s_touching = now;
        }
        static void Send((Collider, Collider) pair, string message)
        {
            pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
            pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
        }
        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 d = a.center - b.center, r = a.extents + b.extents;
            return Math.Abs(d.x) <= r.x && Math.Abs(d.y) <= r.y && Math.Abs(d.z) <= r.z;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.PositiveInfinity;
            foreach (var hit in Hits(origin, direction, maxDistance, layerMask))
            {
                if (hit.Key < best) { best = hit.Key; hitInfo = hit.Value; }
            }
            return best < float.PositiveInfinity;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit hit; return Raycast(origin, direction, out hit, maxDistance, layerMask); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(origin, direction, maxDistance, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return Hits(origin, direction, maxDistance, layerMask).Select(h => h.Value).ToArray();
        }

        /// <summary>Every collider box the ray enters within maxDistance, with the entry distance.</summary>
        static List<KeyValuePair<float, RaycastHit>> Hits(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            var ret = new List<KeyValuePair<float, RaycastHit>>();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero) return ret;
            foreach (GameObject go in EngineHost.Live.ToList())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled) continue;
                    float enter;
                    if (!Enter(origin, dir, c.bounds, out enter) || enter > maxDistance) continue;
                    ret.Add(new KeyValuePair<float, RaycastHit>(enter, new RaycastHit { collider = c, point = origin + dir * enter }));
                }
            }
            return ret;
        }

        /// <summary>Slab test: the distance at which the ray enters the box; false when it misses or starts inside.</summary>
        static bool Enter(Vector3 o, Vector3 d, Bounds b, out float enter)
        {
            enter = 0;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            Vector3 min = b.center - b.extents, max = b.center + b.extents;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-8f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i]) return false;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            if (tmin < 0) return false;
            enter = tmin;
            return true;
        }
    }

    /// <summary>Emits nothing; keeps its settings.</summary>
    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
    }

    public enum NavMeshPathStatus { PathComplete = 0 }
    /// <summary>No nav mesh: the agent walks straight to its destination at its speed on the frame clock.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 m_from, m_destination;
        float m_setTime;
        bool m_hasPath;
        public float speed { get; set; } = 3.5f;
        /// <summary>
        /// Always PathComplete here, whereas Unity's agent reports PathPartial or PathInvalid when
        /// the destination cannot be fully reached.
        /// </summary>
        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }
        /// <summary>The straight path is there as soon as a destination is set.</summary>
        public bool pathPending { get { return false; } }
        public Vector3 destination { get { return m_destination; } set { SetDestination(value); } }
        public bool SetDestination(Vector3 target)
        {
            Walk();
            m_from = transform.position; m_destination = target; m_setTime = Time.time; m_hasPath = true;
            return true;
        }
        /// <summary>
        /// The object moves only when this is read or SetDestination is called, unlike Unity's
        /// agent, which moves it every frame by itself.
        /// </summary>
        public float remainingDistance { get { Walk(); return m_hasPath ? Vector3.Distance(transform.position, m_destination) : 0f; } }
        /// <summary>Moves the object to where it has got by now along the straight path.</summary>
        void Walk()
        {
            if (!m_hasPath || m_gameObject == null) return;
            if (!enabled) { m_from = transform.position; m_setTime = Time.time; return; }
            float total = Vector3.Distance(m_from, m_destination);
            float done = speed * (Time.time - m_setTime);
            if (done >= total) { transform.position = m_destination; m_hasPath = false; }
            else transform.position = Vector3.Lerp(m_from, m_destination, done / total);
        }
    }
}
