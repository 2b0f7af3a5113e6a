// Stand-in for the Unity 4 engine: the host side. Unity itself is not rebuilt; this runs the frame loop the way
// Unity orders it (fixed steps with FixedUpdate and the plain physics step, Update, invokes, coroutines,
// animations, LateUpdate, OnGUI, end-of-frame coroutines, destroys, then a pending level load), loads scenes
// through builders that the host registers, and takes the host's input and contacts. Nothing in src/ calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a Unity-like game loop with no rendering. Each Frame() advances the clock by one fixed
    /// step, runs Start on behaviours that are due, then FixedUpdate and a physics step per elapsed
    /// fixed interval. After that come Update, invokes, coroutines, animations, LateUpdate, OnGUI,
    /// end-of-frame coroutines, queued destroys and a pending level load. Unlike Unity, scenes come
    /// from builder actions the host registers, and contacts come from the host through SetContact
    /// and SetOverlap rather than from collider shapes. Reset clears every static list, so anything
    /// kept from an earlier run is lost.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Every frame lasts exactly this long. Unity's deltaTime instead follows the real time
        /// between rendered frames, so timings here repeat exactly from run to run.
        /// </summary>
        public const float FrameDuration = 1f / 60f;

        /// <summary>Where Debug.Log lines and the engine's own lines go.</summary>
        public static Action<string> Log = Console.WriteLine;

        /// <summary>Exceptions thrown by scripts, and errors logged, since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<Contact> contacts = new List<Contact>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static readonly List<MonoBehaviour> deferredAwake = new List<MonoBehaviour>();
        static int deferDepth;
        internal static string pendingLevel;
        internal static bool inFixedStep;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double next;
            public float rate;
        }

        class Contact
        {
            public Collider a, b;
            public bool trigger, touching, reported;
        }

        // ---------------------------------------------------------------- host API

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Loads a scene at once (the host's first scene); scripts use Application.LoadLevel.</summary>
        public static void LoadLevelNow(string name) { pendingLevel = null; DoLoad(name); }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void Seconds(float s) { Frames(Math.Max(1, (int)Math.Round(s / FrameDuration))); }

        /// <summary>Destroys every object and puts time, input, prefs and the other engine state back to a new start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            contacts.Clear();
            deferredAwake.Clear();
            deferDepth = 0;
            pendingLevel = null;
            Errors.Clear();
            Time.ResetClock();
            Input.Clear();
            PlayerPrefs.Clear();
            Application.Reset();
            Screen.Reset();
            Physics.Reset();
            Resources.Reset();
            AudioListener.volume = 1;
            LightmapSettings.lightmaps = new LightmapData[0];
            // The generator restarts from seed 1 on every Reset, so random sequences repeat
            // between runs. Unity's Random starts from a seed that varies.
            Random.rng = new System.Random(1);
        }

        /// <summary>A solid contact between two colliders: OnCollisionEnter on the next physics step, Stay while it lasts, Exit after.</summary>
        public static void SetContact(Collider a, Collider b, bool touching) { SetPair(a, b, false, touching); }

        /// <summary>Collider <paramref name="other"/> inside trigger <paramref name="trigger"/>: OnTriggerEnter, Stay, Exit.</summary>
        public static void SetOverlap(Collider trigger, Collider other, bool inside) { SetPair(trigger, other, true, inside); }

        public static void SetKey(string name, bool down) { Input.Set(name, down); }
        public static void SetKey(KeyCode key, bool down) { Input.Set(Input.KeyName(key), down); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void SetAcceleration(Vector3 a) { Input.accel = a; }
        public static void SetScreen(int width, int height) { Screen.Set(width, height); }

        /// <summary>The file PlayerPrefs are kept in between runs (as on the device); setting it loads the file.</summary>
        public static string PrefsFile { get { return PlayerPrefs.file; } set { PlayerPrefs.LoadFile(value); } }
        public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.values.OrderBy(p => p.Key, StringComparer.Ordinal); } }

        /// <summary>The folder Resources.Load reads its placeholder assets from.</summary>
        public static string ResourcesRoot { get { return Resources.root; } set { Resources.root = value; Resources.Reset(); } }

        /// <summary>Turns a built hierarchy into a prefab asset: out of the scene, inert, ready for Instantiate.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
                foreach (Component c in t.gameObject.components)
                    if (c is MonoBehaviour) { behaviours.Remove((MonoBehaviour)c); deferredAwake.Remove((MonoBehaviour)c); }
            }
            return go;
        }

        public static GameObject[] SceneObjects() { return objects.Where(o => !o.destroyed && !o.isAsset).ToArray(); }

        // ---------------------------------------------------------------- the frame

        public static void Frame()
        {
            Time.BeginFrame(FrameDuration);
            RunStarts();
            while (Time.fixedTimeExact + Time.fixedDeltaTime <= Time.timeExact + 1e-7 && Time.timeScale > 0)
            {
                Time.fixedTimeExact += Time.fixedDeltaTime;
                inFixedStep = true;
                CallAll("FixedUpdate");
                PhysicsStep(Time.fixedDeltaTime);
                inFixedStep = false;
            }
            if (Time.timeScale == 0) PausedTriggerStays();
            RunStarts();
            CallAll("Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (Animation a in SceneObjects().SelectMany(o => o.GetComponents<Animation>()).ToArray())
                if (a.enabled && a.gameObject.activeInHierarchy) a.Advance(Time.deltaTime);
            CallAll("LateUpdate");
            CallAll("OnGUI");
            RunCoroutines(true);
            RunDestroys();
            if (pendingLevel != null)
            {
                string level = pendingLevel;
                pendingLevel = null;
                DoLoad(level);
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.awoken || mb.started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb.started = true;
                Call(mb, "Start");
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabled && mb.gameObject.activeInHierarchy)
                    Call(mb, message);
        }

        static void DoLoad(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded: no scene builder is registered for it");
                return;
            }
            foreach (GameObject go in SceneObjects())
                if (go.transform.parent == null && !go.dontDestroy) DestroyNow(go);
            Application.loadedLevel = name;
            Log("[Scene] \"" + name + "\" loaded");
            BeginDeferredAwake();
            try { build(); }
            finally { EndDeferredAwake(); }
        }

        // ---------------------------------------------------------------- behaviours and messages

        internal static void RegisterObject(GameObject go) { objects.Add(go); }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (deferDepth > 0) deferredAwake.Add(mb);
            else if (mb.gameObject.activeInHierarchy) Wake(mb);
        }

        internal static void BeginDeferredAwake() { deferDepth++; }

        internal static void EndDeferredAwake()
        {
            if (--deferDepth > 0) return;
            MonoBehaviour[] pending = deferredAwake.ToArray();
            deferredAwake.Clear();
            foreach (MonoBehaviour mb in pending)
                if (!mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
        }

        internal static HashSet<MonoBehaviour> BehavioursActiveIn(GameObject go)
        {
            var set = new HashSet<MonoBehaviour>();
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                if (mb.gameObject.activeInHierarchy) set.Add(mb);
            return set;
        }

        internal static void ActivationChanged(GameObject go, HashSet<MonoBehaviour> before)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                bool was = before.Contains(mb), now = mb.gameObject.activeInHierarchy;
                if (!was && now)
                {
                    if (!mb.awoken) { if (deferDepth == 0 || !deferredAwake.Contains(mb)) Wake(mb); }
                    else if (mb.enabled) Call(mb, "OnEnable");
                }
                else if (was && !now)
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    StopCoroutines(mb, null, null);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
            Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        /// <summary>A method of that name taking one argument (when hasArg) or none, public or private, on the type or a base.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            string key = type.FullName + "." + name + (hasArg ? "/1" : "/0");
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            MethodInfo none = null, one = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethod) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && none == null) none = m;
                    if (n == 1 && one == null) one = m;
                }
            found = hasArg ? (one ?? none) : (none ?? one);
            methodCache[key] = found;
            return found;
        }

        static void Call(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message, false);
            if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
        }

        static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(mb, args);
                if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r, m.Name);
            }
            catch (TargetInvocationException e) { ReportException(e.InnerException, mb, m.Name); }
            catch (ArgumentException e) { ReportException(e, mb, m.Name); }
        }

        /// <summary>Calls the named method on every behaviour of the object, enabled or not, as SendMessage does.</summary>
        internal static bool Deliver(GameObject go, string name, object value, bool hasArg)
        {
            bool found = false;
            foreach (Component c in go.components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                MethodInfo m = FindMethod(mb.GetType(), name, hasArg);
                if (m == null) continue;
                found = true;
                ParameterInfo[] ps = m.GetParameters();
                object arg = value;
                if (ps.Length == 1 && arg == null && ps[0].ParameterType.IsValueType) arg = Activator.CreateInstance(ps[0].ParameterType);
                Invoke(mb, m, ps.Length == 1 ? new[] { arg } : null);
            }
            return found;
        }

        internal static void ReportException(Exception e, Object where, string method)
        {
            string at = "";
            if (e.StackTrace != null)
            {
                string first = e.StackTrace.Split('\n').FirstOrDefault(l => !l.Contains(" UnityEngine.") && !l.Contains(" System.")) ?? "";
                at = first.Trim().Length > 0 ? "\n    " + first.Trim() : "";
            }
            string line = "EXCEPTION in " + (where == null ? "?" : where.GetType().Name) + "." + method + ": " + e.GetType().Name + ": " + e.Message + at;
            Errors.Add(line);
            Log(line);
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = name, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == (object)owner && (name == null || c.methodName == name) && (routine == null || c.routine == routine))
                    c.done = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                bool ready;
                switch (c.wait)
                {
                    case Coroutine.Wait.EndOfFrame: ready = endOfFrame; break;
                    case Coroutine.Wait.Child: ready = !endOfFrame && c.child.done; break;
                    case Coroutine.Wait.Seconds: ready = !endOfFrame && Time.frameCount >= c.readyFrame && Time.timeExact + 1e-5 >= c.resumeAt; break;
                    default: ready = !endOfFrame && Time.frameCount >= c.readyFrame; break;
                }
                if (ready) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, next = Time.timeExact + delay, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Any(i => i.owner == (object)owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.timeExact + 1e-5 < i.next || !invokes.Contains(i)) continue;
                if (i.rate < 0) invokes.Remove(i);
                else i.next += Math.Max(i.rate, 1e-4f);
                MethodInfo m = FindMethod(i.owner.GetType(), i.method, false);
                if (m != null) Invoke(i.owner, m, null);
                else Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        // ---------------------------------------------------------------- destroying

        internal static void QueueDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.timeExact + delay));
        }

        static void RunDestroys()
        {
            foreach (var p in pendingDestroy.ToArray())
                if (p.Value <= Time.timeExact + 1e-5)
                {
                    pendingDestroy.Remove(p);
                    if (Object.Alive(p.Key)) DestroyNow(p.Key);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject)
            {
                var go = (GameObject)obj;
                MonoBehaviour[] all = go.GetComponentsInChildren<MonoBehaviour>(true);
                foreach (MonoBehaviour mb in all)
                    if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                foreach (MonoBehaviour mb in all)
                    if (mb.awoken) Call(mb, "OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
                MarkDestroyed(go);
            }
            else if (obj is Component)
            {
                var c = (Component)obj;
                var mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
                if (mb != null && mb.awoken) Call(mb, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                if (mb != null) behaviours.Remove(mb);
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour) behaviours.Remove((MonoBehaviour)c);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---------------------------------------------------------------- physics

        static void SetPair(Collider a, Collider b, bool trigger, bool on)
        {
            Contact c = contacts.FirstOrDefault(x => x.trigger == trigger && x.a == a && x.b == b);
            if (c == null && on) contacts.Add(new Contact { a = a, b = b, trigger = trigger, touching = true });
            else if (c != null) c.touching = on;
        }

        /// <summary>The up directions of the static surfaces the body's colliders touch (a ramp is a turned surface).</summary>
        internal static List<Vector3> Supports(Rigidbody body)
        {
            var normals = new List<Vector3>();
            foreach (Contact c in contacts)
            {
                if (c.trigger || !c.touching || !Usable(c)) continue;
                Rigidbody bodyA = c.a.attachedRigidbody, bodyB = c.b.attachedRigidbody;
                // The up axis of the other collider's transform stands in for the contact normal.
                // Unity takes normals from the shapes that touch, so here a turned box acts as a
                // ramp only because its transform is turned.
                if (bodyA == body && (bodyB == null || bodyB.isKinematic)) normals.Add(c.b.transform.up);
                if (bodyB == body && (bodyA == null || bodyA.isKinematic)) normals.Add(c.a.transform.up);
            }
            return normals;
        }

        static bool Usable(Contact c)
        {
            return Object.Alive(c.a) && Object.Alive(c.b) && c.a.enabled && c.b.enabled
                && c.a.gameObject.activeInHierarchy && c.b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Bodies move by their own Integrate alone, and nothing here pushes them apart or finds
        /// overlaps from geometry, unlike Unity's physics. A pair reports Enter on the first step
        /// after the host marks it touching, Stay on later steps, and Exit on the step after it is
        /// cleared. A pair that is cleared before its Enter was sent is dropped without any
        /// message.
        /// </summary>
        static void PhysicsStep(float dt)
        {
            foreach (GameObject go in SceneObjects())
                foreach (Rigidbody rb in go.GetComponents<Rigidbody>())
                    if (go.activeInHierarchy) rb.Integrate(dt);
            contacts.RemoveAll(c => !Object.Alive(c.a) || !Object.Alive(c.b));
            foreach (Contact c in contacts.ToArray())
            {
                string phase;
                if (!c.touching)
                {
                    contacts.Remove(c);
                    if (!c.reported || !Usable(c)) continue;
                    phase = "Exit";
                }
                else
                {
                    if (!Usable(c)) continue;
                    phase = c.reported ? "Stay" : "Enter";
                    c.reported = true;
                }
                if (c.trigger)
                {
                    SendToBoth(c.a, "OnTrigger" + phase, c.b);
                    SendToBoth(c.b, "OnTrigger" + phase, c.a);
                }
                else
                {
                    SendToBoth(c.a, "OnCollision" + phase, new Collision(c.a, c.b));
                    SendToBoth(c.b, "OnCollision" + phase, new Collision(c.b, c.a));
                }
            }
        }

        // Unity 4 sends OnTriggerStay once a frame, so a trigger still hears what is inside it while timeScale is 0
        // and no physics step runs (the tutorials' message triggers rely on it).
        static void PausedTriggerStays()
        {
            foreach (Contact c in contacts.ToArray())
                if (c.trigger && c.touching && c.reported && Usable(c))
                {
                    SendToBoth(c.a, "OnTriggerStay", c.b);
                    SendToBoth(c.b, "OnTriggerStay", c.a);
                }
        }

        static void SendToBoth(Collider self, string message, object arg)
        {
            Deliver(self.gameObject, message, arg, true);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject && rb.gameObject.activeInHierarchy)
                Deliver(rb.gameObject, message, arg, true);
        }
    }
}
