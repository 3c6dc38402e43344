// Stand-in for the Unity engine's player loop: frames, the lifecycle messages, Destroy, Instantiate, coroutines,
// Invoke and scene loading, with the calls a host program makes (run frames, register scenes, make prefabs, reset).
// Written here from what the game calls; it is not the real Unity engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame here advances game time by exactly 0.02 s and runs FixedUpdate and one
        /// physics step once. Unity's frame time varies, and it may run FixedUpdate zero or several
        /// times in one frame.
        /// </summary>
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool makingPrefab;
        static int building;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pendingScene;
        static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        internal static readonly List<AsyncOperation> asyncOps = new List<AsyncOperation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Runs after the Update messages each frame (the armature clock).</summary>
        internal static event Action AfterUpdate;
        /// <summary>Lets the other stand-ins drop their state on Reset.</summary>
        internal static event Action Resetting;

        public static int frameCount { get; private set; }
        internal static double time;
        /// <summary>The scene last loaded.</summary>
        public static string SceneName { get; private set; }
        /// <summary>Where printed lines go; every line is also kept in Lines.</summary>
        public static TextWriter Out = Console.Out;
        public static readonly List<string> Lines = new List<string>();
        /// <summary>The system language that Application reports.</summary>
        public static SystemLanguage systemLanguage = SystemLanguage.ChineseSimplified;

        public static void Print(string line)
        {
            Lines.Add(line);
            Out.WriteLine(line);
        }

        // ---- host side -------------------------------------------------------------------------------

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Loads a scene at once, as opening it in the editor.</summary>
        public static void LoadScene(string name) { SwapScene(name); }

        /// <summary>Runs code that makes objects, then wakes them all, as a scene load does.</summary>
        public static void Build(Action make)
        {
            building++;
            try { make(); }
            finally { building--; }
            if (building > 0) return;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) ActivateTree(go);
        }

        /// <summary>Makes an object tree outside any scene, used only as an Instantiate original.</summary>
        public static GameObject Prefab(Func<GameObject> make)
        {
            bool was = makingPrefab;
            makingPrefab = true;
            building++;
            try { return make(); }
            finally { building--; makingPrefab = was; }
        }

        public static void Frame()
        {
            frameCount++;
            time = frameCount * (double)FrameTime;
            Input.BeginFrame();
            foreach (Behaviour b in Behaviours())
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Send(b, "Start"); }
            Input.SendPointerMessages();
            SendAll("FixedUpdate");
            Physics2D.Step();
            // No LateUpdate is sent in this stub, while Unity calls LateUpdate on active scripts
            // after all the Update calls of the frame.
            SendAll("Update");
            Guard(AfterUpdate);
            RunCoroutines();
            EndOfFrame();
        }

        public static void Frames(float seconds)
        {
            int n = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Pointer down at a world point, one frame.</summary>
        public static void Press(float x, float y)
        {
            Input.SetPointer(new Vector2(x, y), true);
            Frame();
        }

        /// <summary>The pointer moves straight to a world point over the time given, a frame each 0.02 s.</summary>
        public static void Move(float x, float y, float seconds = 0.2f)
        {
            Vector2 from = Input.World, to = new Vector2(x, y);
            int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 1; i <= n; i++)
            {
                Input.SetPointer(from + (to - from) * ((float)i / n), Input.GetMouseButton(0));
                Frame();
            }
        }

        /// <summary>Pointer up, one frame.</summary>
        public static void Release()
        {
            Input.SetPointer(false);
            Frame();
        }

        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            scenes.Clear();
            pendingScene = null;
            SceneName = null;
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            asyncOps.Clear();
            frameCount = 0;
            time = 0;
            building = 0;
            makingPrefab = false;
            Lines.Clear();
            systemLanguage = SystemLanguage.ChineseSimplified;
            Input.Reset();
            Physics2D.Reset();
            Guard(Resetting);
        }

        // ---- objects ---------------------------------------------------------------------------------

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static Component AddComponent(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (Get(go, r.m_Type0) == null) AddComponent(go, r.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (building == 0 && go.activeInHierarchy) Activate(c);
            return c;
        }

        static Component Get(GameObject go, Type type)
        {
            foreach (Component c in go.components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        /// <summary>
        /// The name is compared whole in this stub, so a name containing slashes only matches an
        /// object named exactly that. Unity's GameObject.Find reads slashes as a hierarchy path.
        /// </summary>
        internal static GameObject Find(string name)
        {
            foreach (GameObject go in objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                {
                    Component c = Get(go, type);
                    if (c != null) return c;
                }
            return null;
        }

        internal static IEnumerable<T> Active<T>() where T : Component
        {
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is T t && !c.destroyed) yield return t;
        }

        static IEnumerable<Behaviour> Behaviours() { return Active<Behaviour>(); }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keepOnLoad = true;
        }

        // ---- lifecycle -------------------------------------------------------------------------------

        static void Activate(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.enableCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enableCalled = true;
                Send(c, "OnEnable");
            }
        }

        static void ActivateTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) Activate(c);
            foreach (Transform child in go.transform.children.ToArray()) ActivateTree(child.gameObject);
        }

        static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c.enableCalled)
                {
                    c.enableCalled = false;
                    Send(c, "OnDisable");
                }
            foreach (Component c in go.components)
                if (c is MonoBehaviour m) StopCoroutines(m);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) DeactivateTree(child.gameObject);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelf == value) return;
            bool was = go.activeInHierarchy;
            go._activeSelf = value;
            HierarchyChanged(go, was);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (building > 0 || now == wasActive) return;
            if (now) ActivateTree(go);
            else DeactivateTree(go);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building > 0 || !b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (b.enabled && !b.enableCalled) { b.enableCalled = true; Send(b, "OnEnable"); }
            else if (!b.enabled && b.enableCalled) { b.enableCalled = false; Send(b, "OnDisable"); }
        }

        // ---- destroy ---------------------------------------------------------------------------------

        internal static void Destroy(Object obj, float t)
        {
            if (!(obj is null)) pendingDestroy.Add(new KeyValuePair<Object, double>(obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // Destroying a Transform quietly does nothing in this stub, whereas Unity refuses it
            // and logs an error.
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) DeactivateTree(go);
                DestroyTree(go);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform))
            {
                if (c.enableCalled) { c.enableCalled = false; Send(c, "OnDisable"); }
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            else if (!(obj is Component)) obj.destroyed = true;
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components)
            {
                if (c.awoken) Send(c, "OnDestroy");
                c.destroyed = true;
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        // ---- instantiate -----------------------------------------------------------------------------

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(source, parent, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent == null) clone.transform.localPosition = source.transform.position;
            HierarchyChanged(clone, false);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go._activeSelf = src.activeSelf;
            Transform t = go.transform, s = src.transform;
            t.localPosition = s.localPosition;
            t.localRotation = s.localRotation;
            t.localScale = s.localScale;
            if (s is RectTransform sr) ((RectTransform)t).sizeDelta = sr.sizeDelta;
            t._parent = parent;
            if (parent != null) parent.children.Add(t);
            map[src] = go;
            map[s] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in s.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        /// <summary>Copies what Unity serializes: public and [SerializeField] fields, with references into the
        /// original tree pointed into the clone.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // This stub also copies public fields marked NonSerialized, and it shares
                    // plain class instances and dictionaries between the original and the clone.
                    // Unity's Instantiate leaves NonSerialized and unserializable fields at their
                    // constructed values and gives the clone its own copy of serializable class
                    // values.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        // ---- messages --------------------------------------------------------------------------------

        /// <summary>Finds a message method by name on the class or its bases, private ones included.</summary>
        static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            methods[key] = found;
            return found;
        }

        internal static bool Has(Component c, string name) { return Method(c.GetType(), name) != null; }

        internal static void Send(Component c, string name, object arg = null)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m == null) return;
            object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
            Guard(() => m.Invoke(c, args));
        }

        /// <summary>Sends a message to every script on an active object, as SendMessage does.</summary>
        internal static void SendTo(GameObject go, string name, object arg = null)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Send(c, name, arg);
        }

        static void SendAll(string name)
        {
            foreach (Behaviour b in Behaviours())
                if (b.started && b.isActiveAndEnabled && Has(b, name)) Send(b, name);
        }

        /// <summary>Runs a game call; an exception is printed and the frame goes on, as in Unity.</summary>
        public static void Guard(Action call)
        {
            if (call == null) return;
            try { call(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Print("exception: " + e.GetType().Name + ": " + e.Message);
            }
        }

        // ---- coroutines and Invoke -------------------------------------------------------------------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more) { coroutines.Remove(co); return; }
            co.waitingFor = co.routine.Current;
            co.resumeFrame = frameCount + 1;
            if (co.waitingFor is WaitForSeconds w) co.resumeAt = time + w.seconds;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitingFor)
            {
                case WaitForSeconds _: return time >= co.resumeAt - 1e-6;
                case AsyncOperation op: return op.isDone;
                case Coroutine inner: return !coroutines.Contains(inner);
                // Any other yielded value, a nested IEnumerator included, lands here and just
                // resumes on the next frame. Unity instead runs a yielded IEnumerator as a nested
                // coroutine and resumes only when that coroutine finishes.
                default: return frameCount >= co.resumeFrame;
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner) { coroutines.RemoveAll(c => c.owner == owner || ReferenceEquals(c.owner, owner)); }

        internal static void Invoke(MonoBehaviour owner, string name, float t) { invokes.Add(Tuple.Create(owner, name, time + t)); }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!coroutines.Contains(co)) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (Ready(co)) Advance(co);
            }
            foreach (Tuple<MonoBehaviour, string, double> call in invokes.ToArray())
                if (time >= call.Item3 - 1e-6)
                {
                    invokes.Remove(call);
                    if (call.Item1 != null) Send(call.Item1, call.Item2);
                }
        }

        // ---- end of frame and scenes -----------------------------------------------------------------

        static void DestroyDue()
        {
            foreach (KeyValuePair<Object, double> d in pendingDestroy.ToArray())
                if (time >= d.Value - 1e-6)
                {
                    pendingDestroy.Remove(d);
                    DestroyNow(d.Key);
                }
        }

        static void EndOfFrame()
        {
            DestroyDue();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                SwapScene(name);
            }
            foreach (AsyncOperation op in asyncOps.ToArray())
            {
                // An async load here reaches 0.9 at the end of its first frame. Once activation is
                // allowed, it swaps the scene at a later frame's end, whatever the scene's size.
                // In Unity, the time taken depends on loading the scene's data.
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    asyncOps.Remove(op);
                    SwapScene(op.sceneName);
                    op.progress = 1;
                    op.isDone = true;
                }
            }
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        static void SwapScene(string name)
        {
            if (!scenes.TryGetValue(name, out Action build))
            {
                Print("error: scene '" + name + "' couldn't be loaded: it is not registered");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) DestroyNow(go);
            SceneName = name;
            Print("scene: " + name);
            Build(build);
            // What the new objects destroyed in Awake is gone before their first frame.
            DestroyDue();
        }
    }
}
