// A stand-in for Unity's engine (UnityEngine and UnityEngine.SceneManagement), not the product:
// only the members that the game's scripts and its host call, with a plain frame loop (Engine) in place of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool _destroyed;
        internal virtual bool destroyed => _destroyed;
        public virtual string name { get => _name; set => _name = value; }

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, Time.time + t);

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            return Instantiate(original, source.transform.position, source.transform.rotation);
        }

        // Copies the GameObject with its children and components; references inside the copied tree point into the copy, as in Unity.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (!(o is Component c) || c is Transform) continue;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped))
                            f.SetValue(c, mapped);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)map[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) { b.awoken = false; b.started = false; }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        internal new object MemberwiseClone() => base.MemberwiseClone();

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public string tag = "Untagged";
        private bool _active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform);
            transform = (Transform)AddComponent(transformType);
            foreach (Type type in components.Where(t => t != transformType))
                AddComponent(type);
            Engine.objects.Add(this);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// This only sets the flag and calls no OnEnable or OnDisable, unlike Unity, which calls
        /// them on the object's MonoBehaviours.
        /// </summary>
        public void SetActive(bool value) => _active = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.FirstOrDefault(c => c is T);
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        // Calls the method, public or not, on each MonoBehaviour that has it; a string argument is converted to the parameter's type.
        public void SendMessage(string methodName, object value = null)
        {
            // A method name that no component has is skipped silently, unlike Unity's default
            // SendMessage, which logs an error when there is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                object arg = value is string s && parameters.Length == 1 && parameters[0].ParameterType != typeof(string)
                    ? Convert.ChangeType(s, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture)
                    : value;
                method.Invoke(b, parameters.Length == 0 ? null : new[] { arg });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool destroyed => _destroyed || gameObject._destroyed;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(IEnumerator routine)
        {
            var entry = new Engine.Routine { owner = this, body = routine };
            if (Engine.Step(entry)) Engine.routines.Add(entry);
        }

        internal void Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null) method.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // The parent's position is added to localPosition without the parent's rotation or
            // scale, and the setter subtracts it the same way. Unity instead turns and scales the
            // child's offset by a rotated or scaled parent.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        /// <summary>
        /// This equals the local angles and ignores any parent's rotation, unlike Unity's
        /// world-space eulerAngles.
        /// </summary>
        public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
        public Quaternion rotation { get => Quaternion.Euler(localEulerAngles); set => localEulerAngles = value.eulerAngles; }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        // Setting the parent keeps the world position, as Unity's does.
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/').Where(p => p.Length > 0))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null) return null;
            }
            return found;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.magnitude == 0) return;
            localEulerAngles = new Vector3(-(float)Math.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        // Turns the direction and scales the length, as Unity's spherical interpolation does.
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            float la = a.magnitude, lb = b.magnitude;
            if (la < 1e-5f || lb < 1e-5f) return a + (b - a) * t;
            Vector3 na = a / la, nb = b / lb;
            float dot = Mathf.Clamp(na.x * nb.x + na.y * nb.y + na.z * nb.z, -1, 1);
            float angle = (float)Math.Acos(dot);
            Vector3 direction = angle < 1e-4f ? na + (nb - na) * t
                : (na * (float)Math.Sin((1 - t) * angle) + nb * (float)Math.Sin(t * angle)) / (float)Math.Sin(angle);
            return direction.normalized * Mathf.Lerp(la, lb, t);
        }

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    // Held as Euler angles (degrees), applied Z, then X, then Y, as Unity does.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };

        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp(t, 0, 1);
            // Each Euler angle moves on its own the shorter way round: from 350 to 10 at t 0.5,
            // ((10 - 350) % 360 + 540) % 360 = 200, and 350 + 200 * 0.5 - 90 gives 360. Unity
            // instead slerps the rotation as a whole.
            float Angle(float from, float to) => from + ((to - from) % 360 + 540) % 360 * t - 180 * t;
            return Euler(new Vector3(Angle(a.eulerAngles.x, b.eulerAngles.x), Angle(a.eulerAngles.y, b.eulerAngles.y), Angle(a.eulerAngles.z, b.eulerAngles.z)));
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 e = q.eulerAngles * Mathf.Deg2Rad;
            float cx = (float)Math.Cos(e.x), sx = (float)Math.Sin(e.x), cy = (float)Math.Cos(e.y), sy = (float)Math.Sin(e.y);
            float cz = (float)Math.Cos(e.z), sz = (float)Math.Sin(e.z);
            v = new Vector3(v.x * cz - v.y * sz, v.x * sz + v.y * cz, v.z);
            v = new Vector3(v.x, v.y * cx - v.z * sx, v.y * sx + v.z * cx);
            return new Vector3(v.x * cy + v.z * sy, v.y, -v.x * sy + v.z * cy);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
        public static bool operator !=(Color x, Color y) => !(x == y);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => (r, g, b, a).GetHashCode();
        public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
        public static float MoveTowards(float current, float target, float maxDelta) =>
            Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();
        public static int Range(int min, int max) => _random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max itself is never returned, unlike Unity's float Range,
        /// which can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // Kept in PlayerPrefs.txt in the program's folder, one "key<TAB>type<TAB>value" line a key,
    // read on first use and written again on each change, so saved values outlive the program.
    // A value read with the wrong type gives the default, as in Unity.
    public static class PlayerPrefs
    {
        private static readonly string _path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        private static Dictionary<string, object> _store;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (_store != null) return _store;
                _store = new Dictionary<string, object>();
                if (!System.IO.File.Exists(_path)) return _store;
                var culture = System.Globalization.CultureInfo.InvariantCulture;
                foreach (string line in System.IO.File.ReadAllLines(_path))
                {
                    string[] parts = line.Split('\t', 3);
                    if (parts.Length < 3) continue;
                    if (parts[1] == "int") _store[parts[0]] = int.Parse(parts[2], culture);
                    else if (parts[1] == "float") _store[parts[0]] = float.Parse(parts[2], culture);
                    else _store[parts[0]] = parts[2];
                }
                return _store;
            }
        }

        private static void Save()
        {
            var lines = new List<string>();
            foreach (var pair in Values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                lines.Add(pair.Key + "\t" + type + "\t" + FormattableString.Invariant($"{pair.Value}"));
            }
            System.IO.File.WriteAllLines(_path, lines);
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value; Save(); }
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
    }

    public class AudioClip : Object { }

    // There is no sound device: a sound is a printed line, and a clip ends as it starts.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying => false;
        public void Play() { if (clip != null) Console.WriteLine(FormattableString.Invariant($"sound: {clip.name} {volume}")); }
        public void Stop() { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) =>
            Console.WriteLine(FormattableString.Invariant($"sound: {clip.name} {volume}"));
    }

    // Moves by its velocity each frame; there is no collision detection: the host reports collisions.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float drag;
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Light : Behaviour { }
    public class Material { public Color color = Color.white; }
    public class Renderer : Component { public Material material = new Material(); }

    public class Animator : Behaviour
    {
        public float speed = 1;
        private readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
        public void SetInteger(string name, int value) => _ints[name] = value;
        public int GetInteger(string name) => _ints.TryGetValue(name, out int v) ? v : 0;
        public void SetBool(string name, bool value) => _bools[name] = value;
        public bool GetBool(string name) => _bools.TryGetValue(name, out bool v) && v;
        public void SetTrigger(string name) => _bools[name] = true;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Sprite : Object { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspectorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }

    // The frame loop that Unity's player runs: the host calls Frame once a frame.
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float resume; }
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Func<float, bool>> tweens = new List<Func<float, bool>>();
        private static readonly List<(Object target, float due)> _destroys = new List<(Object, float)>();

        public static IEnumerable<GameObject> Objects => objects.ToList();

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            // what Awake or Start creates is awoken and started in the same frame
            for (bool fresh = true; fresh;)
            {
                fresh = false;
                foreach (MonoBehaviour b in Live())
                    if (!b.awoken) { b.awoken = true; b.Call("Awake"); }
                foreach (MonoBehaviour b in Live())
                    if (!b.started && b.enabled && !b.destroyed) { fresh = b.started = true; b.Call("Start"); }
            }
            foreach (MonoBehaviour b in Live())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) b.Call("Update");

            foreach (var due in invokes.Where(i => i.due <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.owner.destroyed) continue;
                if (due.owner.GetType().GetMethod(due.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
                    Console.WriteLine($"error: Trying to Invoke method: {due.owner.GetType().Name}.{due.method} couldn't be called.");
                else due.owner.Call(due.method);
            }
            // A routine started during this frame's Awake, Start or Update has resume equal to
            // Time.time, so it is stepped again here in the same frame. Unity resumes a yield null
            // on the next frame.
            foreach (Routine r in routines.ToList())
                if (r.owner.destroyed || (r.resume <= Time.time && r.owner.gameObject.activeInHierarchy && !Step(r)))
                    routines.Remove(r);
            foreach (Func<float, bool> tween in tweens.ToList())
                if (tween(Time.deltaTime)) tweens.Remove(tween);
            foreach (GameObject go in objects.ToList())
            {
                // Only velocity and drag move a body here, and no gravity is applied, unlike
                // Unity, where a Rigidbody falls by default.
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body == null || body.isKinematic || !go.activeInHierarchy) continue;
                body.velocity *= 1 / (1 + body.drag * Time.deltaTime);
                go.transform.position += body.velocity * Time.deltaTime;
            }
            foreach (var entry in _destroys.Where(d => d.due <= Time.time).ToList())
            {
                _destroys.Remove(entry);
                DestroyNow(entry.target);
            }
        }

        // Destroys every loaded object, for a scene load.
        public static void Clear()
        {
            foreach (GameObject go in objects) go._destroyed = true;
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            tweens.Clear();
            _destroys.Clear();
        }

        private static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        internal static bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.resume = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        // A later Destroy(obj, t) never postpones an earlier one.
        internal static void DestroyLater(Object target, float due)
        {
            if (!_destroys.Any(d => ReferenceEquals(d.target, target) && d.due <= due)) _destroys.Add((target, due));
        }

        private static void DestroyNow(Object target)
        {
            if (target is Component c && !(c is Transform)) { c._destroyed = true; c.gameObject.components.Remove(c); return; }
            // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
            // refuses with an error.
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            if (go._destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go._destroyed = true;
            go.transform.parent = null;
            objects.Remove(go);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's builder of scene N, as Unity's build settings would hold it.
        public static Action<int> Builder;

        public static void LoadScene(int sceneBuildIndex)
        {
            // The old scene is cleared and the new one built at once, unlike Unity, which
            // completes LoadScene in the next frame.
            Engine.Clear();
            Builder(sceneBuildIndex);
        }
    }
}
