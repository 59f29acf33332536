// Stand-in for the Unity engine's player loop (not a real engine): it keeps the active scene's
// objects, builds scenes and prefab copies whole before their Awake, and runs the lifecycle,
// coroutines, end-of-frame destruction and scene loads, one fixed step a frame, headless.
// The start in host/ registers the scenes, assets and input settings and steps the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 1f / 60f;
        public static Action<string> Output = Console.WriteLine;
        public static string DataPath = ".";
        public static bool QuitRequested;
        public static double Now;
        public static readonly List<string> Labels = new List<string>();
        public static readonly Dictionary<string, InputAxis> Axes = new Dictionary<string, InputAxis>();
        internal static readonly HashSet<KeyCode> Held = new HashSet<KeyCode>();
        public static Vector2 MouseDelta;
        public static Func<string, Object> LoadAsset = path => null;

        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>(), Up = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static List<string> labelsThisFrame = new List<string>();
        internal static int building;
        internal static bool buildingAsset;
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int pendingScene = -1;

        public static string SceneName { get; private set; } = "";
        public static int SceneIndex { get; private set; } = -1;
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Log(string line) => Output(line);

        /// <summary>Forgets scenes, objects, input and time (the assets stay cached).</summary>
        public static void Reset()
        {
            scenes.Clear(); objects.Clear(); coroutines.Clear(); pendingDestroy.Clear(); Labels.Clear();
            Held.Clear(); Down.Clear(); Up.Clear(); Axes.Clear();
            MouseDelta = default; QuitRequested = false; Now = 0; pendingScene = -1; SceneName = ""; SceneIndex = -1;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static void RequestScene(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build.");
            pendingScene = i;
        }

        internal static void RequestScene(int index)
        {
            if (index < 0 || index >= scenes.Count) throw new ArgumentException("Scene index " + index + " is not in the build.");
            pendingScene = index;
        }

        /// <summary>Destroys the old scene, builds the new one whole, then wakes its objects.</summary>
        public static void LoadSceneNow(int index)
        {
            foreach (GameObject g in objects.ToArray()) if (g.activeInHierarchy) Deactivate(g);
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear(); coroutines.Clear(); pendingDestroy.Clear();
            SceneIndex = index;
            SceneName = scenes[index].name;
            Labels.Clear();
            Log("scene " + SceneName);
            Build(scenes[index].build);
        }

        public static void LoadSceneNow(string name) => LoadSceneNow(scenes.FindIndex(s => s.name == name));

        /// <summary>Builds objects whole, then runs Awake and OnEnable on the new active ones.</summary>
        static void Build(Action build)
        {
            int first = objects.Count;
            building++;
            try { build(); } finally { building--; }
            foreach (GameObject g in objects.GetRange(first, objects.Count - first))
                if (g.transform.parent is null && g.activeInHierarchy) Activate(g);
        }

        /// <summary>Builds a prefab asset: kept out of the scene and its lifecycle.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool was = buildingAsset;
            buildingAsset = true;
            try { return build(); } finally { buildingAsset = was; }
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held && Held.Add(key)) Down.Add(key);
            if (!held && Held.Remove(key)) Up.Add(key);
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            // Each frame runs FixedUpdate exactly once and OnGUI once, and the clock moves by a
            // fixed sixtieth of a second. Unity instead runs FixedUpdate zero or more times a
            // frame, depending on elapsed time, and can call OnGUI several times a frame, once per
            // GUI event.
            ForEachBehaviour(b => !b.started, b => { b.started = true; Call(b, "Start"); });
            ForEachBehaviour(b => b.started, b => Call(b, "FixedUpdate"));
            ForEachBehaviour(b => b.started, b => Call(b, "Update"));
            RunCoroutines();
            labelsThisFrame = new List<string>();
            ForEachBehaviour(b => b.started, b => Call(b, "OnGUI"));
            Labels.Clear();
            Labels.AddRange(labelsThisFrame);
            EndOfFrame();
        }

        static void ForEachBehaviour(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> act)
        {
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour b && !b.IsDestroyed && b.enabled && b.awoken && g.activeInHierarchy && when(b)) act(b);
        }

        static void EndOfFrame()
        {
            // Destroyed scripts get OnDisable here, both at the end of a frame and on a scene
            // load, but they never get OnDestroy. Unity calls OnDestroy on each destroyed script.
            foreach (Object o in pendingDestroy.ToArray())
            {
                if (o is GameObject g) DestroyObject(g);
                else if (o is Component c && !c.IsDestroyed)
                {
                    if (c is MonoBehaviour m && m.onEnabled) Disable(m);
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            pendingDestroy.Clear();
            objects.RemoveAll(g => g.destroyed);
            Down.Clear(); Up.Clear();
            Now += FixedStep;
            if (pendingScene >= 0 && !QuitRequested)
            {
                int index = pendingScene;
                pendingScene = -1;
                LoadSceneNow(index);
            }
        }

        static void DestroyObject(GameObject g)
        {
            if (g.destroyed) return;
            if (g.activeInHierarchy) Deactivate(g);
            g.transform.SetParentLocal(null);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Transform t in g.transform.children) MarkDestroyed(t.gameObject);
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (g.activeInHierarchy) Awaken(c);
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.activeInHierarchy) Activate(t.gameObject);
        }

        internal static void Awaken(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.onEnabled && !b.IsDestroyed) Enable(b);
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && b.onEnabled) Disable(b);
            foreach (Transform t in g.transform.children.ToArray())
                if (t.gameObject.active) Deactivate(t.gameObject);
            foreach (Coroutine co in coroutines)
                if (co.owner.gameObject == g) co.done = true;
        }

        internal static void Enable(MonoBehaviour b) { b.onEnabled = true; Call(b, "OnEnable"); }
        internal static void Disable(MonoBehaviour b) { b.onEnabled = false; Call(b, "OnDisable"); }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = Method(b.GetType(), method);
            if (m == null) return;
            // If a message returns IEnumerator, such as a Start written as a coroutine, its
            // iterator is dropped without being run here. Unity starts such a message as a
            // coroutine.
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Report(b.GetType().Name + "." + method, e.InnerException); }
        }

        public static void Report(string where, Exception e) =>
            Log("exception in " + where + ": " + e.GetType().Name + ": " + e.Message);

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }

        /// <summary>
        /// A coroutine started on an inactive object still runs to its first yield here. Unity logs
        /// an error and does not start it.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { routine = routine, owner = owner };
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
                co.wait = co.routine.Current;
                if (co.wait is WaitForSeconds w) co.resumeAt = Now + w.seconds;
            }
            catch (Exception e)
            {
                co.done = true;
                string n = co.routine.GetType().Name;
                Report(co.owner.GetType().Name + "." + (n.StartsWith("<") ? n.Substring(1, n.IndexOf('>') - 1) : n), e);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.IsDestroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
                if (co.done) continue;
                // A yielded IEnumerator, or any value other than WaitForSeconds or a Coroutine,
                // simply resumes on the next frame here. Unity runs a yielded IEnumerator as a
                // nested coroutine and waits for it to finish.
                bool ready = co.wait is WaitForSeconds ? Now >= co.resumeAt - 1e-6
                    : co.wait is Coroutine inner ? inner.done : true;
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- serialization, as the engine's serializer fills and copies fields ----

        static bool IsSerialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))
            && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Engine).Assembly);

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static bool IsSerializableClass(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t != typeof(string);

        /// <summary>Fills null lists, arrays and [Serializable] class fields, as the serializer does.</summary>
        internal static void FillSerialized(object o, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                if (f.DeclaringType.Assembly == typeof(Engine).Assembly || f.GetValue(o) != null) continue;
                Type t = f.FieldType;
                if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object v = RuntimeHelpers.GetUninitializedObject(t);
                    FillSerialized(v, depth + 1);
                    f.SetValue(o, v);
                }
            }
        }

        /// <summary>Copies a prefab's hierarchy into the scene; references inside it point to the copies.</summary>
        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            GameObject root;
            building++;
            try
            {
                root = CloneObject(source, null, map);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<object, object> pair in map)
                    if (pair.Key is Component c && !(c is Transform))
                        foreach (FieldInfo f in SerializedFields(c.GetType()))
                            f.SetValue(pair.Value, CopyValue(f.GetValue(c), map));
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            finally { building--; }
            if (root.activeInHierarchy) Activate(root);
            return root;
        }

        static GameObject CloneObject(GameObject s, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.active = s.active;
            g.transform.SetParentLocal(parent);
            g.transform.localPosition = s.transform.localPosition;
            g.transform.localRotation = s.transform.localRotation;
            map[s] = g;
            map[s.transform] = g.transform;
            foreach (Component c in s.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform t in s.transform.children) CloneObject(t.gameObject, g.transform, map);
            return g;
        }

        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) copy.Add(CopyValue(e, map));
                return copy;
            }
            if (IsSerializableClass(t))
            {
                object copy = RuntimeHelpers.GetUninitializedObject(t);
                foreach (FieldInfo f in SerializedFields(t)) f.SetValue(copy, CopyValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }
    }

    /// <summary>One entry of the input settings: keys for its two directions, or a mouse axis.</summary>
    public sealed class InputAxis
    {
        public KeyCode positive, negative;
        public int mouseAxis = -1;
        public InputAxis(KeyCode positive, KeyCode negative = KeyCode.None, int mouseAxis = -1)
        {
            this.positive = positive; this.negative = negative; this.mouseAxis = mouseAxis;
        }
    }
}
