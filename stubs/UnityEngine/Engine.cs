// The Unity player's inner loop, for the stand-in: the object registry, lifecycle messages, frames,
// coroutines, Invoke, Destroy, Instantiate and the scene wiring of serialized fields. Not a Unity API:
// the Player (stubs/Player) and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each Step advances the clock by this fixed thirtieth of a second, unlike Unity, where a
        /// frame's delta follows how long the frame really took. Run(1f) therefore steps 30 frames.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        internal sealed class InvokeEntry
        {
            internal string method;
            internal float time;
            internal float repeat;
        }

        private sealed class WireEntry
        {
            internal Component component;
            internal Type[] path;
        }

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly List<KeyValuePair<float, Object>> _timedDestroy = new List<KeyValuePair<float, Object>>();
        private static readonly Queue<WireEntry> _wireQueue = new Queue<WireEntry>();
        private static readonly List<MonoBehaviour> _deferredAwake = new List<MonoBehaviour>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static bool _draining;
        private static Type[] _currentPath = new Type[0];
        private static int? _loadPending;
        private static float _fixedTime;
        private static int _fixedSteps;

        /// <summary>Builds the scene at CurrentSceneIndex; called at start and by SceneManager.LoadScene.</summary>
        public static Action SceneLoader;

        /// <summary>The build's scenes, by build index.</summary>
        public static string[] SceneNames = { "Main" };

        /// <summary>Whether a field of this type points at the scene's one object of it (panels, managers).</summary>
        public static Func<Type, bool> IsSceneSingleton = t => false;

        /// <summary>Whether a placeholder carrying this type starts inactive (panels shown by code).</summary>
        public static Func<Type, bool> StartsInactive = t => false;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        public static int CurrentSceneIndex;

        public static string CurrentSceneName { get { return SceneNames[CurrentSceneIndex]; } }

        /// <summary>
        /// How much faster than real time the frames may run. The game drives its progress from a
        /// thread-pool timer on the wall clock (GameTimeManager: a progress step every 0.2 s, and
        /// its countdowns tick on the first step a game second or more after the last), so game
        /// time may not outrun the wall clock by more than that: a frame waits when it would. At 3×
        /// a step is 0.6 game seconds and a countdown ticks every 1.2, near the 1 to 1.2 it takes
        /// at real time.
        /// </summary>
        public static float MaxSpeed = 3f;

        private static readonly System.Diagnostics.Stopwatch _wallClock = System.Diagnostics.Stopwatch.StartNew();

        /// <summary>Destroys every object and clears the clock, input and stores, for a fresh start in process.</summary>
        public static void Reset()
        {
            foreach (var go in _objects.ToList()) Kill(go);
            _objects.Clear();
            _coroutines.Clear();
            _pendingDestroy.Clear();
            _timedDestroy.Clear();
            _wireQueue.Clear();
            _deferredAwake.Clear();
            _loadPending = null;
            CurrentSceneIndex = 0;
            _fixedTime = 0f;
            QuitRequested = false;
            _wallClock.Restart();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Load();
            Resources.Clear();
        }

        /// <summary>Loads the scene through SceneLoader.</summary>
        public static void LoadScene()
        {
            if (SceneLoader != null) SceneLoader();
        }

        /// <summary>A root object of the scene: components added to it get their fields wired.</summary>
        public static GameObject NewSceneObject(string name, bool active)
        {
            var go = new GameObject(name, true);
            go.active = active;
            return go;
        }

        internal static void Register(GameObject go) { _objects.Add(go); }

        public static IEnumerable<GameObject> SceneObjects()
        {
            return _objects.Where(o => !o.destroyed).ToList();
        }

        public static IEnumerable<GameObject> Roots()
        {
            return _objects.Where(o => !o.destroyed && o.transform.parent == null).ToList();
        }

        public static void Run(float seconds)
        {
            var frames = Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-4));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Runs one frame in Unity's order.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            var ahead = Time.unscaledTime / MaxSpeed - _wallClock.Elapsed.TotalSeconds;
            if (ahead > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
            var behaviours = LiveBehaviours();

            while (_fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                _fixedTime += Time.fixedDeltaTime;
                _fixedSteps++;
                foreach (var mb in behaviours) if (mb.isActiveAndEnabled) CallMessage(mb, "FixedUpdate", null, true);
                // A coroutine waiting for the fixed update resumes after each fixed step, as in Unity,
                // so one moving by Time.fixedDeltaTime a step keeps its speed whatever the frame rate.
                ResumeCoroutines(c => c.wait == Coroutine.Wait.FixedUpdate && c.readyFrame <= _fixedSteps);
            }

            foreach (var mb in LiveBehaviours())
            {
                if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    var r = CallMessage(mb, "Start", null, true) as IEnumerator;
                    if (r != null) StartCoroutine(mb, r, "Start");
                }
            }
            foreach (var mb in LiveBehaviours()) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallMessage(mb, "Update", null, true);

            RunInvokes();
            ResumeCoroutines(c => (c.wait == Coroutine.Wait.NextFrame && c.readyFrame <= Time.frameCount)
                || (c.wait == Coroutine.Wait.Seconds && Time.time >= c.resumeTime)
                || (c.wait == Coroutine.Wait.Realtime && Time.realtimeSinceStartup >= c.resumeTime)
                || (c.wait == Coroutine.Wait.Coroutine && c.waitOn.finished));

            foreach (var mb in LiveBehaviours()) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) CallMessage(mb, "LateUpdate", null, true);

            GUI.BeginFrame();
            foreach (var mb in LiveBehaviours())
            {
                if (!mb.isActiveAndEnabled || mb.destroyed) continue;
                GUI.owner = mb;
                // OnGUI runs once per frame here, with GUI.owner set to the behaviour. Unity calls
                // it several times a frame, once per GUI event such as layout and repaint.
                CallMessage(mb, "OnGUI", null, true);
            }
            GUI.owner = null;
            GUI.EndFrame();

            ResumeCoroutines(c => c.wait == Coroutine.Wait.EndOfFrame && c.readyFrame <= Time.frameCount);

            foreach (var entry in _timedDestroy.Where(e => e.Key <= Time.time).ToList())
            {
                _timedDestroy.Remove(entry);
                DestroyNow(entry.Value);
            }
            while (_pendingDestroy.Count > 0)
            {
                var batch = _pendingDestroy.ToList();
                _pendingDestroy.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            _objects.RemoveAll(o => o.destroyed);

            Input.EndFrame();

            if (_loadPending.HasValue)
            {
                CurrentSceneIndex = _loadPending.Value;
                _loadPending = null;
                foreach (var root in Roots().Where(r => !r.keepOnLoad)) DestroyNow(root);
                _objects.RemoveAll(o => o.destroyed);
                LoadScene();
            }
        }

        internal static void RequestLoad(int index) { _loadPending = index; }

        /// <summary>
        /// An unknown scene name loads build index 0 here, because IndexOf gives -1 and Math.Max
        /// clamps it to 0. Unity instead refuses to load a scene that is not in the build.
        /// </summary>
        internal static void RequestLoad(string name) { RequestLoad(Math.Max(0, Array.IndexOf(SceneNames, name))); }

        private static List<MonoBehaviour> LiveBehaviours()
        {
            var result = new List<MonoBehaviour>();
            foreach (var go in _objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToList())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed) result.Add(mb);
                }
            }
            return result;
        }

        /// <summary>Sends a message to every live behaviour, e.g. OnApplicationQuit or OnApplicationPause.</summary>
        public static void Broadcast(string message, params object[] args)
        {
            foreach (var mb in LiveBehaviours()) CallMessage(mb, message, args, true);
        }

        // ---- messages ----

        internal static object CallMessage(MonoBehaviour mb, string name, object[] args, bool optional = true)
        {
            var method = FindMethod(mb.GetType(), name, args == null ? 0 : args.Length);
            if (method == null) return null;
            try
            {
                return method.Invoke(mb, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return null;
        }

        private static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = type.AssemblyQualifiedName + ":" + name + ":" + argc;
            MethodInfo found;
            if (_methods.TryGetValue(key, out found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && (m.GetParameters().Length == argc || m.GetParameters().Length == 0))
                    .OrderByDescending(m => m.GetParameters().Length)
                    .FirstOrDefault();
                if (found != null) break;
            }
            _methods[key] = found;
            return found;
        }

        // ---- lifecycle ----

        internal static Component AddComponent(GameObject go, Type type, bool lifecycle)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && !typeof(Transform).IsAssignableFrom(t) && go.GetComponents(t).Length == 0) AddComponent(go, t, lifecycle);
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.Attach(go);
            go.components.Add(c);
            var mb = c as MonoBehaviour;
            if (go.wired && !IsEngineType(type))
            {
                _wireQueue.Enqueue(new WireEntry { component = c, path = _currentPath.Concat(new[] { type }).ToArray() });
                if (mb != null && go.activeInHierarchy) _deferredAwake.Add(mb);
                if (!_draining) DrainWireQueue();
                return c;
            }
            if (mb != null && lifecycle && go.activeInHierarchy)
            {
                if (_draining) _deferredAwake.Add(mb);
                else AwakeAndEnable(mb);
            }
            return c;
        }

        private static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                CallMessage(mb, "Awake", null);
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.enableCalled = true;
                CallMessage(mb, "OnEnable", null);
            }
        }

        private static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            CallMessage(mb, "OnDisable", null);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) AwakeAndEnable(mb);
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.active) Activate(child.gameObject);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                Disable(mb);
                mb.StopAllCoroutines();
            }
            foreach (var child in go.transform.children.ToList())
            {
                if (child.gameObject.active) Deactivate(child.gameObject);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            var mb = b as MonoBehaviour;
            if (mb == null || b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) AwakeAndEnable(mb);
            else Disable(mb);
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            if (t > 0f) _timedDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
            else if (!_pendingDestroy.Contains(obj)) _pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                return;
            }
            var c = obj as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Debug.LogError("Destroying the transform component is not permitted.");
                    return;
                }
                var mb = c as MonoBehaviour;
                if (mb != null)
                {
                    if (mb.gameObject.activeInHierarchy) Disable(mb);
                    KillBehaviour(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var child in go.transform.children.ToList()) DestroyTree(child.gameObject);
            foreach (var c in go.components.ToList())
            {
                var mb = c as MonoBehaviour;
                if (mb != null) KillBehaviour(mb);
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        private static void KillBehaviour(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            mb.invokes.Clear();
            if (mb.awoken && !mb.destroyed)
            {
                CallMessage(mb, "OnDestroy", null);
            }
            mb.destroyed = true;
        }

        /// <summary>
        /// Kill only marks components and objects as destroyed and sends no OnDisable or OnDestroy,
        /// unlike Unity's teardown of a scene, which sends both.
        /// </summary>
        private static void Kill(GameObject go)
        {
            foreach (var c in go.components)
            {
                var mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.coroutines.Clear();
                    mb.invokes.Clear();
                }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(mb, routine, name);
            mb.coroutines.Add(co);
            _coroutines.Add(co);
            Advance(co);
            return co;
        }

        private static void Advance(Coroutine co)
        {
            while (!co.finished)
            {
                var top = co.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    co.Stop();
                    return;
                }
                if (co.finished) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.Stop();
                        return;
                    }
                    continue;
                }
                var y = top.Current;
                if (y is WaitForSeconds)
                {
                    co.wait = Coroutine.Wait.Seconds;
                    co.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.wait = Coroutine.Wait.EndOfFrame;
                    co.readyFrame = Time.frameCount;
                }
                else if (y is WaitForFixedUpdate)
                {
                    co.wait = Coroutine.Wait.FixedUpdate;
                    co.readyFrame = _fixedSteps + 1;
                }
                else if (y is Coroutine)
                {
                    if (((Coroutine)y).finished) continue;
                    co.wait = Coroutine.Wait.Coroutine;
                    co.waitOn = (Coroutine)y;
                }
                else if (y is IEnumerator)
                {
                    co.stack.Push((IEnumerator)y);
                    continue;
                }
                else
                {
                    co.wait = Coroutine.Wait.NextFrame;
                    co.readyFrame = Time.frameCount + 1;
                }
                return;
            }
        }

        private static void ResumeCoroutines(Func<Coroutine, bool> ready)
        {
            _coroutines.RemoveAll(c => c.finished);
            foreach (var co in _coroutines.ToList())
            {
                if (co.finished || co.owner.destroyed) continue;
                if (co.wait == Coroutine.Wait.Coroutine && co.waitOn == null) continue;
                if (ready(co))
                {
                    if (co.wait == Coroutine.Wait.EndOfFrame) co.readyFrame = int.MaxValue;
                    Advance(co);
                    if (co.wait == Coroutine.Wait.EndOfFrame && co.readyFrame == Time.frameCount) co.readyFrame = Time.frameCount + 1;
                }
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            mb.invokes.Add(new InvokeEntry { method = method, time = Time.time + time, repeat = repeat });
        }

        private static void RunInvokes()
        {
            foreach (var mb in _objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
            {
                foreach (var entry in mb.invokes.ToList())
                {
                    if (mb.destroyed || !mb.invokes.Contains(entry) || Time.time < entry.time) continue;
                    if (entry.repeat >= 0f) entry.time += Math.Max(entry.repeat, FrameTime);
                    else mb.invokes.Remove(entry);
                    CallMessage(mb, entry.method, null);
                }
            }
        }

        // ---- scene wiring ----

        private static bool IsEngineType(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        private static void DrainWireQueue()
        {
            _draining = true;
            try
            {
                while (_wireQueue.Count > 0)
                {
                    var entry = _wireQueue.Dequeue();
                    var previous = _currentPath;
                    _currentPath = entry.path;
                    try
                    {
                        WireFields(entry.component, entry.component.gameObject, entry.path, 0);
                    }
                    finally
                    {
                        _currentPath = previous;
                    }
                }
            }
            finally
            {
                _draining = false;
            }
            var awake = _deferredAwake.ToList();
            _deferredAwake.Clear();
            foreach (var mb in awake) AwakeAndEnable(mb);
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(object) && !IsEngineType(t) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)) continue;
                    yield return f;
                }
            }
        }

        private static void WireFields(object target, GameObject owner, Type[] path, int depth)
        {
            foreach (var f in SerializedFields(target.GetType()))
            {
                // HideInInspector fields are left as they are: not filled, and not given an empty
                // string or collection, though Unity still serializes them.
                if (f.IsDefined(typeof(HideInInspector), true)) continue;
                var value = f.GetValue(target);
                var filled = Fill(f.FieldType, value, f.Name, owner, path, depth);
                if (!ReferenceEquals(filled, value)) f.SetValue(target, filled);
            }
        }

        private static object Fill(Type t, object value, string name, GameObject owner, Type[] path, int depth)
        {
            if (t == typeof(string)) return value ?? "";
            if (value is Object && !Object.IsNull((Object)value)) return value;
            if (value != null && !(value is Object) && !IsSerializableClass(t)) return value;
            // An unassigned GameObject field gets an inactive blank child named after the field,
            // where Unity would leave it null. Instantiate gives such a placeholder active clones.
            if (t == typeof(GameObject))
            {
                var prefab = new GameObject(name, true);
                prefab.blankPrefab = true;
                prefab.active = false;
                prefab.transform.SetParent(owner.transform, false);
                return prefab;
            }
            if (typeof(Transform).IsAssignableFrom(t))
            {
                var child = new GameObject(name, true);
                child.transform.SetParent(owner.transform, false);
                return child.transform;
            }
            // An unassigned component field gets a new child holding that component, whose own
            // fields are wired in turn, where Unity leaves the reference null. A scene-singleton
            // type instead reuses the first live instance, if one exists.
            if (typeof(Component).IsAssignableFrom(t))
            {
                // A field of an abstract type holds some concrete one in a scene: a LayoutGroup field
                // a vertical group (panels look for their list's VerticalLayoutGroup), another the
                // first such type of its library.
                if (t == typeof(UI.LayoutGroup)) t = typeof(UI.VerticalLayoutGroup);
                if (t.IsAbstract) t = t.Assembly.GetTypes().Where(x => t.IsAssignableFrom(x) && !x.IsAbstract).OrderBy(x => x.Name).FirstOrDefault();
                if (t == null) return null;
                if (IsSceneSingleton(t))
                {
                    var existing = _objects.Where(o => !o.destroyed).SelectMany(o => o.components).FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
                    if (existing != null) return existing;
                }
                else if (path.Contains(t))
                {
                    // A type already on the chain of components whose wiring led here stays null.
                    // This stops a type with a field of its own type, or two types holding each
                    // other, from spawning children without end.
                    return null;
                }
                var child = new GameObject(name, true);
                if (StartsInactive(t)) child.active = false;
                child.transform.SetParent(owner.transform, false);
                return AddComponent(child, t, true);
            }
            // Other asset fields, such as a ScriptableObject or another non-component Object, get
            // a fresh blank asset named after the field instead of Unity's null. An abstract type
            // stays null.
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract) return null;
                return CreateAsset(t, name);
            }
            if (t.IsArray)
            {
                return value ?? Array.CreateInstance(t.GetElementType(), 0);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return value ?? Activator.CreateInstance(t);
            }
            if (IsSerializableClass(t) && depth < 8)
            {
                if (value == null)
                {
                    if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
                    value = Activator.CreateInstance(t, true);
                }
                WireFields(value, owner, path, depth + 1);
                return value;
            }
            return value;
        }

        private static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && !IsEngineType(t);
        }

        /// <summary>A blank placeholder for missing art or another asset, named after what was asked for.</summary>
        public static Object CreateAsset(Type t, string name)
        {
            Object asset;
            if (typeof(ScriptableObject).IsAssignableFrom(t)) asset = ScriptableObject.CreateInstance(t);
            else asset = (Object)Activator.CreateInstance(t, true);
            asset.name = name;
            return asset;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Action<Transform> place)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A non-GameObject original, such as a ScriptableObject, is copied by
                // MemberwiseClone, so lists, arrays and other reference fields are shared with the
                // original. Unity's Instantiate gives the copy its own serialized data.
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var clone = CloneTree(srcGo, map, pairs);
            clone.name = srcGo.name + "(Clone)";
            // A clone keeps its source's active flag, except that an inactive blank placeholder
            // made by Fill yields active clones, where Unity keeps the source's state. The root is
            // held inactive while fields are copied and it is placed, and only then is it
            // activated.
            bool activeAfter = srcGo.active || srcGo.blankPrefab;
            clone.active = false;
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            if (parent != null) clone.transform.SetParent(parent, worldPositionStays);
            if (place != null) place(clone.transform);
            clone.active = activeAfter;
            if (clone.activeInHierarchy) Activate(clone);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var dst = new GameObject(src.name, src.wired);
            dst.blankPrefab = src.blankPrefab;
            dst.active = src.active;
            dst.tag = src.tag;
            dst.layer = src.layer;
            map[src] = dst;
            // Only the placement fields below carry over to the clone's transform, where Unity
            // copies the whole transform.
            var st = (RectTransform)src.transform;
            var dt = (RectTransform)dst.transform;
            dt.localPosition = st.localPosition;
            dt.localRotation = st.localRotation;
            dt.localScale = st.localScale;
            dt.anchorMin = st.anchorMin;
            dt.anchorMax = st.anchorMax;
            dt.pivot = st.pivot;
            dt.sizeDelta = st.sizeDelta;
            map[st] = dt;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(dst);
                dst.components.Add(copy);
                var b = c as Behaviour;
                if (b != null) ((Behaviour)copy).SetEnabledSilently(b.enabled);
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (var child in src.transform.children)
            {
                if (child.destroyed) continue;
                var childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.SetParent(dt, false);
            }
            return dst;
        }

        private static readonly object Skip = new object();

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral || f.IsInitOnly) continue;
                    object value;
                    if (engineType)
                    {
                        var ft = f.FieldType;
                        // Components from the engine assembly copy only value-type, string and
                        // Object-reference fields, while readonly fields and all other fields keep
                        // what the constructor set. Unity copies a built-in component's whole
                        // serialized state.
                        if (!(ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft))) continue;
                        value = CopyValue(f.GetValue(src), map);
                    }
                    else
                    {
                        if (f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
                        value = CopyValue(f.GetValue(src), map);
                    }
                    if (!ReferenceEquals(value, Skip)) f.SetValue(dst, value);
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            object mapped;
            if (value is Object)
            {
                return map.TryGetValue(value, out mapped) ? mapped : value;
            }
            var t = value.GetType();
            if (t.IsArray)
            {
                var src = (Array)value;
                var dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    var v = CopyValue(src.GetValue(i), map);
                    dst.SetValue(ReferenceEquals(v, Skip) ? null : v, i);
                }
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var dst = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value)
                {
                    var v = CopyValue(item, map);
                    dst.Add(ReferenceEquals(v, Skip) ? null : v);
                }
                return dst;
            }
            if (IsSerializableClass(t))
            {
                var dst = Activator.CreateInstance(t, true);
                CopyFields(value, dst, map);
                return dst;
            }
            return Skip;
        }
    }
}
