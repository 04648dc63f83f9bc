// The Unity engine's stand-in: the frame loop a host drives (EngineHost), Time, and calling messages by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<GameObject> s_live = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_routines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_destroys = new List<KeyValuePair<Object, float>>();
        static string s_pendingLevel;
        static string s_resourcesRoot;

        class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Due; public float Rate; }

        /// <summary>Called by Application.LoadLevel(name) after the level's old objects are gone.</summary>
        public static Action<string> LevelLoader;
        /// <summary>The last exception a script threw inside an engine callback (it is logged, not thrown).</summary>
        public static Exception LastException;
        public static int ExceptionCount;
        internal static int s_requests;
        /// <summary>Whether a request of the game (a WWW) still awaits its reply.</summary>
        public static bool AwaitingReply { get { return s_requests > 0; } }

        public static bool InFrame { get; private set; }
        public static IEnumerable<GameObject> AllObjects { get { return s_live.ToList(); } }
        internal static List<GameObject> Live { get { return s_live; } }

        /// <summary>Folder that Resources.Load reads (default: the nearest src/Assets/Resources upward).</summary>
        public static string ResourcesRoot
        {
            get
            {
                if (s_resourcesRoot == null)
                    foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                        for (DirectoryInfo d = new DirectoryInfo(start); d != null && s_resourcesRoot == null; d = d.Parent)
                        {
                            string p = Path.Combine(d.FullName, "src", "Assets", "Resources");
                            if (Directory.Exists(p)) s_resourcesRoot = p;
                        }
                return s_resourcesRoot;
            }
            set { s_resourcesRoot = value; }
        }

        /// <summary>Runs one frame: Start, fixed steps (FixedUpdate, triggers), Update, Invoke, coroutines, LateUpdate, end-of-frame, destroys, level load.</summary>
        public static void Step(float deltaTime = 1f / 30f)
        {
            if (InFrame) return;
            InFrame = true;
            try
            {
                Time.Advance(deltaTime);
                for (bool again = true; again;)
                {
                    again = false;
                    foreach (MonoBehaviour mb in s_behaviours.ToList())
                        if (!mb.m_started && mb.m_awoken && mb.isActiveAndEnabled && !mb.m_destroyed)
                        {
                            mb.m_started = true; again = true;
                            if (CallMessage(mb, "Start") is IEnumerator e) mb.StartCoroutine(e);
                        }
                }
                // FixedUpdate: as many fixed steps as the frame's time holds, before Update (as Unity).
                while (Time.fixedDeltaTime > 0f && Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
                {
                    // During these fixed steps Time.deltaTime keeps the frame's value, unlike
                    // Unity, where it reads as fixedDeltaTime inside FixedUpdate.
                    Time.fixedTime += Time.fixedDeltaTime;
                    foreach (MonoBehaviour mb in s_behaviours.ToList())
                        if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed) CallMessage(mb, "FixedUpdate");
                    Physics.TriggerStep();
                }
                foreach (MonoBehaviour mb in s_behaviours.ToList())
                    if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed) CallMessage(mb, "Update");
                RunInvokes();
                foreach (Coroutine co in s_routines.ToList())
                    if (!co.m_done && !(co.m_wait is WaitForEndOfFrame) && Ready(co)) Advance(co);
                foreach (MonoBehaviour mb in s_behaviours.ToList())
                    if (mb.m_started && mb.isActiveAndEnabled && !mb.m_destroyed) CallMessage(mb, "LateUpdate");
                foreach (Coroutine co in s_routines.Where(c => c.m_wait is WaitForEndOfFrame).ToList())
                    if (!co.m_done) Advance(co);
                foreach (var kv in s_destroys.ToList())
                    if (kv.Value <= Time.time) { s_destroys.Remove(kv); Object.DestroyNow(kv.Key); }
            }
            finally { InFrame = false; }
            s_behaviours.RemoveAll(b => b.m_destroyed);
            if (s_pendingLevel != null) { string l = s_pendingLevel; s_pendingLevel = null; LoadLevelNow(l); }
        }

        /// <summary>Destroys everything and clears PlayerPrefs (an empty file of this process), time and queues (for tests in one process).</summary>
        public static void Reset()
        {
            Restart(Path.Combine(Application.persistentDataPath, "playerprefs.json"), true);
        }

        /// <summary>As a restart of the program: PlayerPrefs are saved, everything is cleared as by Reset, and
        /// PlayerPrefs are read back from their file at first use.</summary>
        public static void Restart()
        {
            PlayerPrefs.Save();
            Restart(PlayerPrefs.File, false);
        }

        static void Restart(string prefs, bool clear)
        {
            foreach (GameObject go in s_live.Where(g => g.transform.parent == null).ToList()) go.DestroyTree();
            s_live.Clear(); s_behaviours.Clear(); s_routines.Clear(); s_invokes.Clear(); s_destroys.Clear();
            s_pendingLevel = null; LastException = null; ExceptionCount = 0;
            if (clear) File.Delete(prefs);
            PlayerPrefs.Reload(prefs);
            Resources.ClearCache();
            Time.ResetClock();
            Application.ResetState();
        }

        // ---- levels ----
        internal static void LoadLevel(string name)
        {
            if (InFrame) s_pendingLevel = name; else LoadLevelNow(name);
        }
        static void LoadLevelNow(string name)
        {
            foreach (GameObject go in s_live.Where(g => g.transform.parent == null && !g.m_keepOnLoad).ToList()) go.DestroyTree();
            Application.SetLoadedLevel(name);
            LevelLoader?.Invoke(name);
        }

        // ---- objects and lifecycle ----
        internal static void Register(GameObject go) { s_live.Add(go); }
        internal static void Unregister(GameObject go)
        {
            int i = s_live.FindIndex(g => ReferenceEquals(g, go));
            if (i >= 0) s_live.RemoveAt(i);
            s_routines.RemoveAll(c => { if (c.m_owner.m_gameObject == go) { c.m_done = true; return true; } return false; });
            s_invokes.RemoveAll(i => i.Owner.m_gameObject == go);
        }
        internal static void Track(MonoBehaviour mb) { s_behaviours.Add(mb); }
        internal static void QueueDestroy(Object obj, float t) { s_destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.m_destroyed) return;
            if (!mb.m_awoken) { mb.m_awoken = true; CallMessage(mb, "Awake"); }
            if (mb.enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.m_onEnabled = true;
                CallMessage(mb, "OnEnable");
            }
        }
        internal static void Sleep(Component c)
        {
            if (!(c is MonoBehaviour mb) || !mb.m_onEnabled) return;
            mb.m_onEnabled = false;
            CallMessage(mb, "OnDisable");
        }
        /// <summary>After an activity change under go: Awake/OnEnable what became active, OnDisable the rest.</summary>
        internal static void RefreshActivity(GameObject go)
        {
            foreach (Transform t in go.transform.SelfAndDescendants(true).ToList())
            {
                GameObject g = t.gameObject;
                bool act = g.activeInHierarchy;
                foreach (Component c in g.m_components.ToList())
                {
                    if (act) Wake(c);
                    else if (c is MonoBehaviour mb) { Sleep(mb); StopRoutines(mb, r => true); }
                }
            }
        }

        /// <summary>Calls a parameterless engine message (Awake, Update, ...) if the object's class has it.</summary>
        internal static object CallMessage(Object target, string method) { return Messages.Call(target, method, null, false); }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            s_invokes.Add(new InvokeEntry { Owner = mb, Method = method, Due = Time.time + Math.Max(0f, time), Rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour mb, string method)
        {
            s_invokes.RemoveAll(i => i.Owner == (object)mb && (method == null || i.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour mb, string method)
        {
            return s_invokes.Any(i => i.Owner == (object)mb && (method == null || i.Method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in s_invokes.OrderBy(x => x.Due).ToList())
            {
                if (i.Due > Time.time || !s_invokes.Contains(i)) continue;
                if (i.Owner.m_destroyed) { s_invokes.Remove(i); continue; }
                if (i.Rate > 0f) i.Due += i.Rate; else s_invokes.Remove(i);
                CallMessage(i.Owner, i.Method);
            }
        }

        // ---- coroutines ----
        internal static void StartRoutine(Coroutine co) { s_routines.Add(co); Advance(co); }
        internal static void StopRoutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in s_routines.Where(c => c.m_owner == (object)mb && which(c)).ToList()) Finish(co);
        }
        static void Finish(Coroutine co)
        {
            co.m_done = true;
            s_routines.Remove(co);
            foreach (Coroutine w in co.m_waiters.ToList())
                if (!w.m_done && w.m_wait == co) Advance(w);
            co.m_waiters.Clear();
        }
        static bool Ready(Coroutine co)
        {
            object w = co.m_wait;
            if (w is Coroutine child) return child.m_done;
            if (w is WWW www) return www.isDone;
            if (w is AsyncOperation op) return op.isDone;
            if (co.m_frame >= Time.frameCount) return false;
            if (w is WaitForSeconds) return Time.time + 1e-4f >= co.m_resumeTime;
            return true;
        }
        /// <summary>Runs a coroutine until its next yield that must wait.</summary>
        internal static void Advance(Coroutine co)
        {
            while (!co.m_done)
            {
                MonoBehaviour owner = co.m_owner;
                if (owner.m_destroyed || owner.m_gameObject == null || !owner.m_gameObject.activeInHierarchy) { Finish(co); return; }
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); Finish(co); return; }
                if (co.m_done) return;
                if (!moved)
                {
                    co.m_stack.Pop();
                    if (co.m_stack.Count == 0) { Finish(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.m_stack.Push(nested); continue; }
                if (y is Coroutine child)
                {
                    if (child.m_done) continue;
                    co.m_wait = child;
                    child.m_waiters.Add(co);
                    return;
                }
                co.m_wait = y;
                co.m_frame = Time.frameCount;
                if (y is WaitForSeconds ws) co.m_resumeTime = Time.time + ws.m_Seconds;
                return;
            }
        }

        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            LastException = e;
            ExceptionCount++;
            Debug.LogException(e);
        }
    }

    /// <summary>Finds and calls script methods by name, the way the engine sends its messages.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo[]> s_cache = new Dictionary<(Type, string), MethodInfo[]>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] Candidates(Type type, string name)
        {
            if (s_cache.TryGetValue((type, name), out MethodInfo[] found)) return found;
            var list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Flags))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1
                        && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
                        list.Add(m);
            return s_cache[(type, name)] = list.ToArray();
        }

        /// <summary>The method named so that takes no argument or the given value (most derived first).</summary>
        internal static MethodInfo Find(Type type, string name, object value)
        {
            MethodInfo[] all = Candidates(type, name);
            if (value != null)
                foreach (MethodInfo m in all)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
                }
            foreach (MethodInfo m in all) if (m.GetParameters().Length == 0) return m;
            foreach (MethodInfo m in all)
                if (value == null && (!m.GetParameters()[0].ParameterType.IsValueType || m.GetParameters()[0].IsOptional)) return m;
            foreach (MethodInfo m in all)
                if (value != null && value is IConvertible && m.GetParameters()[0].ParameterType.IsPrimitive) return m;
            return null;
        }

        internal static object Call(Object target, string name, object value, bool withValue)
        {
            MethodInfo m = withValue ? Find(target.GetType(), name, value)
                : Candidates(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Invoke(target, m, value);
        }

        internal static object Invoke(Object target, MethodInfo m, object value)
        {
            object[] args = null;
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 1)
            {
                Type pt = ps[0].ParameterType;
                object v = value;
                if (v == null && ps[0].IsOptional) v = ps[0].DefaultValue;
                else if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
                else if (v != null && !pt.IsInstanceOfType(v)) v = Convert.ChangeType(v, pt);
                args = new[] { v };
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { EngineHost.LogException(e); return null; }
        }

        /// <summary>SendMessage to every script on go; true if one had the method.</summary>
        internal static bool Deliver(GameObject go, string name, object value)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_components.ToList())
            {
                if (!(c is MonoBehaviour) || c.m_destroyed) continue;
                MethodInfo m = Find(c.GetType(), name, value);
                if (m == null) continue;
                any = true;
                // A message whose method is a coroutine starts it, as Unity does.
                if (Invoke(c, m, value) is IEnumerator routine) ((MonoBehaviour)c).StartCoroutine(routine);
            }
            return any;
        }
    }

    public static class Time
    {
        static float s_timeScale = 1f;
        static readonly System.Diagnostics.Stopwatch s_clock = System.Diagnostics.Stopwatch.StartNew();

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)s_clock.Elapsed.TotalSeconds; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedTime { get; internal set; }
        public static float timeScale { get { return s_timeScale; } set { s_timeScale = Math.Max(0f, value); } }

        /// <summary>
        /// The frame's time comes from the value the host passes to Step, not from measured real
        /// time as in Unity, and no Time.maximumDeltaTime cap limits it. A long step therefore
        /// advances time by its full scaled length and runs every fixed step it covers, where Unity
        /// caps both.
        /// </summary>
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * s_timeScale;
            time += deltaTime;
            frameCount++;
        }
        internal static void ResetClock()
        {
            deltaTime = unscaledDeltaTime = time = fixedTime = 0f;
            frameCount = 0;
            s_timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }
}
