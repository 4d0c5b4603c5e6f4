// Stand-in for UnityEngine, Unity's core module: only the members the scripts in src/ call, with the
// behaviour ../shared/unity-stand-in.md describes, plus the Engine class a driving program runs frames with.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Player")]

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj)
        {
            // A GameObject goes at the end of the frame, as in Unity, but a component here is
            // removed at once, while Unity also waits for the end of the frame; a Transform is
            // silently ignored, where Unity logs an error.
            if (obj is GameObject go) Engine.pendingDestroys.Add(go);
            else if (obj is Component c && !(c is Transform)) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c) Engine.Remap(c, map);
            copy.transform.Attach(parent);
            if (copy.activeInHierarchy && !Engine.loading) Engine.Activate(copy);
            return (T)map[original];
        }

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public class ScriptableObject : Object { }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag { get; set; } = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            Engine.HierarchyChanged(this, before);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour mb && activeInHierarchy && !Engine.loading) Engine.Wake(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
            {
                if (!child.gameObject.activeInHierarchy) continue;
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public bool CompareTag(string value) => tag == value;

        /// <summary>
        /// options is ignored: with RequireReceiver and no receiver, nothing is logged here, while
        /// Unity logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy) return;
            foreach (var mb in components.OfType<MonoBehaviour>().ToArray())
                if (Engine.FindMethod(mb.GetType(), methodName) != null) Engine.Call(mb, methodName, value, true);
        }

        /// <summary>
        /// The whole name is compared, so a path such as "a/b", which Unity walks through the
        /// hierarchy, finds nothing here.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 position
        {
            // Only the parents' offsets add up; their rotation and scale, which Unity applies, are
            // not modelled.
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent; Unity's
        /// one-argument SetParent keeps the world position instead.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            bool before = gameObject.activeInHierarchy;
            Attach(newParent);
            Engine.HierarchyChanged(gameObject, before);
        }

        internal void Attach(Transform newParent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool isActiveAndEnabled => isEnabled && gameObject.activeInHierarchy;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && mb.awoken && gameObject.activeInHierarchy && !Engine.loading)
                    Engine.Call(mb, value ? "OnEnable" : "OnDisable", null, false, true);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add(new Engine.Pending { owner = this, name = methodName, due = Engine.time + time, frame = Time.frameCount });

        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.name == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            object result = Engine.Call(this, methodName, value, value != null);
            return result is IEnumerator routine ? Engine.StartCoroutine(this, routine, methodName) : null;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == (object)this && c.name == methodName)) c.done = true;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal double due;
        internal int frame;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Color
    {
        public float r, g, b, a;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public BoxCollider collider;
        public Transform transform => collider.transform;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class BoxCollider : Behaviour
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        /// <summary>
        /// The ray's direction is ignored: a box counts when the origin's x and y lie within it and
        /// its front face lies ahead in z within maxDistance, while Unity casts along the direction
        /// and tests every collider type.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var box in go.GetComponents<BoxCollider>())
                {
                    if (!box.enabled) continue;
                    Vector3 c = go.transform.position + box.center;
                    float distance = c.z - box.size.z / 2 - ray.origin.z;
                    if (Math.Abs(ray.origin.x - c.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - c.y) <= box.size.y / 2
                        && distance >= 0 && distance <= maxDistance)
                        hits.Add(new RaycastHit { collider = box });
                }
            }
            return hits.ToArray();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects
            .Where(o => !o.destroyed && o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// Screen coordinates are taken as world x and y at the camera's z, without Unity's
        /// projection, so a screen point equals a world point: a tap at (100, 0) starts a ray at
        /// (100, 0, -10).
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour { public RenderMode renderMode; }

    /// <summary>
    /// Play does nothing here; Unity starts the particle system.
    /// </summary>
    public class ParticleSystem : Component { public void Play() { } }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount => current.Length;
        public static Touch[] touches => (Touch[])current.Clone();

        /// <summary>Driver: the touches of the frames that follow, until set again.</summary>
        public static void SetTouches(params Touch[] frameTouches) { current = frameTouches; }
    }

    public class Animator : Behaviour
    {
        internal string state = "";
        public bool isInitialized => gameObject.activeInHierarchy;
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        double startedAt = -1;
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying => startedAt >= 0 && (clip is null || Engine.time - startedAt < clip.length);
        public void Play() { startedAt = Engine.time; }
        public void Stop() { startedAt = -1; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) { generator = new System.Random(seed); }
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)Math.Min(1.0, generator.NextDouble() * 1.000001) * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
        public static float time => (float)Engine.time;
        public static int frameCount { get; internal set; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        /// <summary>Driver: the plain file the keys are read from now and written to on Save.</summary>
        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!System.IO.File.Exists(path)) return;
            foreach (var line in System.IO.File.ReadAllLines(path))
            {
                var parts = line.Split('=');
                if (parts.Length == 2 && int.TryParse(parts[1], out int v)) values[parts[0]] = v;
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (file != null) System.IO.File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public enum SystemLanguage
    {
        Catalan, Chinese, English, French, German, Italian, Japanese, Portuguese, Russian, Spanish, Swedish, Thai,
        ChineseSimplified, Unknown
    }

    public static class Application
    {
        public static bool isEditor => false;

        public static SystemLanguage systemLanguage
        {
            get
            {
                // The language comes from the first two letters of the LANG environment variable,
                // e.g. "es_ES.UTF-8" gives Spanish and an unset or unknown value gives Unknown;
                // Unity asks the operating system instead, and "zh" here always means
                // ChineseSimplified.
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                switch (lang.Length >= 2 ? lang.Substring(0, 2) : lang)
                {
                    case "es": return SystemLanguage.Spanish;
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "fr": return SystemLanguage.French;
                    case "zh": return SystemLanguage.ChineseSimplified;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ca": return SystemLanguage.Catalan;
                    case "it": return SystemLanguage.Italian;
                    case "ru": return SystemLanguage.Russian;
                    case "ja": return SystemLanguage.Japanese;
                    case "sv": return SystemLanguage.Swedish;
                    case "th": return SystemLanguage.Thai;
                    default: return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Service("Handheld", "Vibrate()"); }
    }

    /// <summary>
    /// What the engine does between the scripts: life cycle, frames on a simulated clock, Invoke,
    /// coroutines, Destroy and scene loading. A driving program calls RunFrame.
    /// </summary>
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string name; public double due; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> pendingDestroys = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        internal static float deltaTime;
        internal static bool loading;
        internal static int? pendingScene;

        /// <summary>Exceptions thrown by scripts so far; each was printed with its stack.</summary>
        public static int exceptionCount { get; private set; }

        /// <summary>Prints one line of what a device or service stand-in was asked.</summary>
        public static void Service(string who, string what) { Console.WriteLine($"[{who}] {what}"); }

        /// <summary>Every live object, for a driving program that shows or taps them.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed).ToArray();

        /// <summary>Runs one frame of the given length.</summary>
        public static void RunFrame(float seconds)
        {
            Time.frameCount++;
            time += seconds;
            deltaTime = seconds;
            if (pendingScene is int index) { pendingScene = null; UnityEngine.SceneManagement.SceneManager.Build(index); }

            var live = LiveBehaviours();
            foreach (var mb in live)
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Call(mb, "Start", null, false, true); }
            foreach (var mb in live)
                if (mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update", null, false, true);

            foreach (var i in invokes.Where(Due).OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Remove(i) || i.owner.destroyed) continue;
                Call(i.owner, i.name, null, false);
            }
            foreach (var c in coroutines.Where(c => !c.done && c.due <= time + 1e-6 && c.frame < Time.frameCount).ToArray())
                if (!c.done && !c.owner.destroyed) Step(c);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);

            foreach (var go in pendingDestroys.ToArray()) DestroyNow(go);
            pendingDestroys.Clear();
        }

        static bool Due(Pending i) => i.due <= time + 1e-6 && i.frame < Time.frameCount;

        /// <summary>Drops every object, call and coroutine, as before a fresh start.</summary>
        public static void Reset()
        {
            UnloadAll();
            time = 0; Time.frameCount = 0; pendingScene = null;
            Input.SetTouches();
        }

        static List<MonoBehaviour> LiveBehaviours() =>
            objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine, name = name };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.routine.MoveNext()) { c.done = true; return; }
                c.due = time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
                c.frame = Time.frameCount;
            }
            catch (Exception e) { c.done = true; Report(e); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a script method by name; the value goes only to a method that takes one.</summary>
        internal static object Call(MonoBehaviour target, string name, object value, bool hasValue, bool optional = false)
        {
            var method = FindMethod(target.GetType(), name);
            if (method == null)
            {
                if (!optional) Debug.LogError($"Trying to call method {target.GetType().Name}.{name} that couldn't be found.");
                return null;
            }
            var ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null
                : new[] { hasValue ? value : ps[0].HasDefaultValue ? ps[0].DefaultValue : null };
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return null;
        }

        internal static void Report(Exception e)
        {
            exceptionCount++;
            Console.WriteLine(e);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false, true); }
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Call(mb, "OnEnable", null, false, true);
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy || go.destroyed) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (go.activeInHierarchy) Wake(mb);
            foreach (Transform child in go.transform) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go, bool root = false)
        {
            if (!root && !go.active) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                coroutines.ForEach(c => c.done |= c.owner == (object)mb);
                if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null, false, true);
            }
            foreach (Transform child in go.transform) Deactivate(child.gameObject);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (loading || go.activeInHierarchy == wasActive) return;
            if (wasActive) Deactivate(go, true);
            else Activate(go);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Deactivate(go, true);
            go.transform.Attach(null);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) c.destroyed = true;
            invokes.RemoveAll(i => i.owner.gameObject == (object)go);
            foreach (Transform child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
        }

        internal static void UnloadAll()
        {
            foreach (var go in objects)
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear(); invokes.Clear(); coroutines.Clear(); pendingDestroys.Clear();
        }

        /// <summary>Runs a scene's build with no life-cycle calls, then wakes what is active, as a scene load does.</summary>
        internal static void LoadScene(Action build)
        {
            UnloadAll();
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (var go in objects.ToArray())
                if (go.transform.parent is null) Activate(go);
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            copy.transform.localPosition = source.transform.localPosition;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)c.ShallowCopy();
                clone.gameObject = copy;
                if (clone is MonoBehaviour mb) mb.awoken = mb.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, map).transform.Attach(copy.transform);
            return copy;
        }

        internal static void Remap(Component clone, Dictionary<Object, Object> map)
        {
            for (var t = clone.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(clone);
                    if (v is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(clone, mapped);
                    else if (v is Object[] array && array.Any(e => e is not null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int k = 0; k < copy.Length; k++)
                            if (copy[k] is not null && map.TryGetValue(copy[k], out var m)) copy[k] = m;
                        f.SetValue(clone, copy);
                    }
                }
        }
    }
}
