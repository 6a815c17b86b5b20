// Stand-in for the Unity engine's core (UnityEngine): the members this game calls, and the scene's
// part, since there are no scene or prefab files. There is no Unity here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Gives false only for a null reference; Unity also gives false for an object that was
        /// destroyed, so here a destroyed GameObject still tests true.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return o is not null;
        }

        /// <summary>Takes a GameObject out of the scene.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is taken out, and at once; a component passed in is left in place,
            // unlike Unity, which destroys either kind at the end of the frame.
            if (obj is GameObject go)
            {
                go.transform.SetParent(null);
                GameObject.roots.Remove(go);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        /// <summary>A node the scene holds: made up by Find, it gets any component asked of it.</summary>
        internal bool sceneNode;
        private bool active = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            roots.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only sets the flag; Unity also sends OnEnable or OnDisable to the object's
            // behaviours.
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            // Unlike Unity, every null [SerializeField] field of type GameObject or Component is
            // filled from the child of the same name, which Find makes up if it is not there; in
            // Unity these references come from the scene or prefab.
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetCustomAttribute<SerializeField>() == null || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    Transform node = transform.Find(f.Name);
                    if (f.FieldType == typeof(GameObject))
                    {
                        f.SetValue(c, node.gameObject);
                    }
                    else if (typeof(Component).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(c, node.gameObject.GetComponent(f.FieldType));
                    }
                }
            }
            Behaviour.SendMessage(c, "Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            Component c = Peek(type);
            // On a scene node, a missing component that is not abstract is added and returned,
            // where Unity returns null.
            return c == null && sceneNode && !type.IsAbstract ? AddComponent(type) : c;
        }

        /// <summary>The component of that type it has, or null: a lookup that adds nothing.</summary>
        internal Component Peek(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal static void SendMessage(Component c, string method)
        {
            MethodInfo m;
            if (!messages.TryGetValue((c.GetType(), method), out m))
            {
                m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[(c.GetType(), method)] = m;
            }
            if (m != null)
            {
                try
                {
                    m.Invoke(c, null);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            else
            {
                GameObject.roots.Remove(gameObject);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        public void SetAsLastSibling()
        {
            List<Transform> list = parent != null ? parent.children : null;
            if (list != null)
            {
                list.Remove(this);
                list.Add(this);
            }
        }

        /// <summary>
        /// Follows a '/' path; a child that is not there is the scene's node and is made up, empty
        /// and active.
        /// </summary>
        public Transform Find(string path)
        {
            Transform node = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = node.FindChild(part);
                if (next == null)
                {
                    GameObject go = new GameObject(part);
                    go.sceneNode = true;
                    go.transform.SetParent(node);
                    next = go.transform;
                }
                node = next;
            }
            return node;
        }

        /// <summary>The child of that name, or null: a lookup that makes nothing up.</summary>
        public Transform FindChild(string childName)
        {
            foreach (Transform child in children)
            {
                if (child.name == childName)
                {
                    return child;
                }
            }
            return null;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color red { get { return new Color(1, 0, 0); } }
    }

    public static class Mathf
    {
        public const float Epsilon = float.Epsilon;

        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
    }

    public static class Random
    {
        private static System.Random rng = new System.Random();

        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        /// <summary>Both ends included.</summary>
        public static float Range(float min, float max)
        {
            return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min);
        }

        /// <summary>The top is left out.</summary>
        public static int Range(int min, int max)
        {
            return rng.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        /// <summary>Stands in for the browser: prints the address.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static string persistentDataPath
        {
            get
            {
                // Unity picks a folder for each platform; this stub uses PERSISTENT_DATA_PATH or a
                // "persistent" folder under the working directory, and creates the folder on every
                // read.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "persistent");
                }
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
