// Stand-in for the Unity engine, not Unity itself: only the members that src/ and example/ call,
// with the engine behaviour that the scripts rely on. Nothing is drawn and no sound is played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute { }

    /// <summary>
    /// Unity overrides == so that a destroyed object compares equal to null; this stub does not, so
    /// a destroyed object stays non-null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);
        /// <summary>
        /// Unity's Destroy takes any Object, including a single component; this stub casts to
        /// GameObject, so passing a component throws.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class ScriptableObject : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity also calls OnEnable and OnDisable when activation changes; this stub only runs
        /// Awake on components not yet awoken.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            Engine.Wake(transform);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(transform);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            // Unity's parent setter keeps the world position; this stub keeps localPosition, so
            // the world position becomes relative to the new parent.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Unity also applies the parent's rotation and scale; this stub only adds positions.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>
        /// Unity's forward can also be read and sets pitch as well; here it is write-only and keeps
        /// only the yaw, so (1, 0, 0) gives 90 degrees.
        /// </summary>
        public Vector3 forward
        {
            set => rotation = Quaternion.Euler(0f, (MathF.Atan2(value.x, value.z) * 180f / MathF.PI + 360f) % 360f, 0f);
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3();
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude == 0f ? this : this * (1f / magnitude);

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Round(float f) => MathF.Round(f);
    }

    public static class Time
    {
        internal static float frameTime;
        public static float timeScale = 1f;
        public static float deltaTime => frameTime * timeScale;
    }

    /// <summary>
    /// Unity defines many more keys; only these eight exist here, so no other key name can be
    /// typed.
    /// </summary>
    public enum KeyCode { W, A, S, D, E, F, Q, Escape }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        /// <summary>The host's own: the keys held from the next frame on; those not held before are pressed.</summary>
        public static void Hold(params KeyCode[] keys)
        {
            pressed = new HashSet<KeyCode>(keys.Except(held));
            held = new HashSet<KeyCode>(keys);
        }
    }

    public enum CursorLockMode { None }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible;
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    public class AudioSource : Component
    {
        public float volume = 1f;

        /// <summary>
        /// Unity creates a temporary object with an AudioSource to play the clip; this stub only
        /// prints the clip's name and volume.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
            Console.WriteLine($"sound {clip.name} at volume {volume:0.#}");
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>The frame loop, scene loading and Instantiate's cloning; RunFrame is the host's own.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        internal static Action sceneToLoad;
        private static int building;
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void RunFrame(float seconds)
        {
            Time.frameTime = seconds;
            StartDue();
            foreach (string method in new[] { "Update", "LateUpdate" })
            {
                foreach (Component component in Live())
                {
                    if (component.started && component.gameObject.activeInHierarchy) Call(component, method);
                }
            }
            foreach (GameObject gameObject in destroyed.ToList()) Remove(gameObject.transform);
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                Action build = sceneToLoad;
                sceneToLoad = null;
                objects.Clear();
                building++;
                build();
                building--;
                foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToList()) Wake(gameObject.transform);
                // A loaded scene is first seen after its Start calls, as in the engine.
                StartDue();
            }
        }

        private static void StartDue()
        {
            foreach (Component component in Live())
            {
                if (component.awoken && !component.started && component.gameObject.activeInHierarchy)
                {
                    component.started = true;
                    Call(component, "Start");
                }
            }
        }

        private static List<Component> Live() => objects.SelectMany(o => o.components).ToList();

        private static void Remove(Transform transform)
        {
            transform.parent = null;
            objects.Remove(transform.gameObject);
            foreach (Transform child in transform) Remove(child);
        }

        private static void Call(Component component, string name)
        {
            (Type, string) key = (component.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                methods[key] = method;
            }
            method?.Invoke(component, null);
        }

        internal static void Wake(Transform transform)
        {
            if (building > 0 || !transform.gameObject.activeInHierarchy) return;
            foreach (Component component in transform.gameObject.components.ToList())
            {
                if (component.awoken) continue;
                component.awoken = true;
                Call(component, "Awake");
            }
            foreach (Transform child in transform) Wake(child);
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            building++;
            Transform copy = CloneTree(source.transform, clones);
            copy.name = source.name + "(Clone)";
            copy.parent = parent;
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, clones);
            }
            building--;
            Wake(copy);
            return (T)clones[original];
        }

        private static Transform CloneTree(Transform transform, Dictionary<Object, Object> clones)
        {
            GameObject copy = new GameObject(transform.name) { active = transform.gameObject.active };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            clones[transform.gameObject] = copy;
            clones[transform] = copy.transform;
            foreach (Component component in transform.gameObject.components.Skip(1))
            {
                clones[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in transform) CloneTree(child, clones).parent = copy.transform;
            return copy.transform;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> clones)
        {
            for (Type type = from.GetType(); type != typeof(Component) && type != typeof(ValueType); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField))) field.SetValue(to, CloneValue(field.GetValue(from), clones));
                }
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> clones)
        {
            if (value is Object obj) return clones.TryGetValue(obj, out Object clone) ? clone : obj;
            if (value is IList list)
            {
                IList copy = value is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(value.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    if (copy.Count > i) copy[i] = CloneValue(list[i], clones);
                    else copy.Add(CloneValue(list[i], clones));
                }
                return copy;
            }
            Type type = value?.GetType();
            if (type != null && type.IsValueType && !type.IsPrimitive && !type.IsEnum) CopyFields(value, value, clones);
            return value;
        }
    }
}
