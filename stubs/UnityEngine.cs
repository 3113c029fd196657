// Stand-in for the Unity engine's core: scene objects, behaviours, the frame loop and coroutines, time, maths and randomness.
// Plain: no rendering; it runs the game's scripts as Unity would, frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = Engine.Clone(original, parent);
            Engine.Awake(copy.GetComponentsInChildren<MonoBehaviour>());
            return copy;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject copy = Engine.Clone(original, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Awake(copy.GetComponentsInChildren<MonoBehaviour>());
            return copy;
        }

        /// <summary>
        /// Only GameObjects are queued: passing a component does nothing, unlike Unity, which
        /// removes it, and no OnDestroy is called at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                Engine.destroyed.Add(go);
            }
        }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only sets the flag: no OnEnable or OnDisable is called and running coroutines carry on,
        /// unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// Inactive children and their components are included, unlike Unity's overload without
        /// includeInactive, which skips inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>(components.OfType<T>());
            foreach (Transform child in transform)
            {
                found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// The world position only adds up the parents' positions, ignoring their rotation and
        /// scale, unlike Unity; rotation is kept as a world value and is not combined with the
        /// parent's.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>
        /// The coroutine is not tied to this behaviour, so it keeps running after its object is
        /// destroyed or deactivated, unlike Unity, which stops it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            Engine.Step(coroutine);
            if (!coroutine.done)
            {
                Engine.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal bool done;
        internal double resumeTime;
        internal bool realtime;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // The frame loop that Unity's player runs; Run is the one entry for the host.
    public static class Engine
    {
        const float frameLength = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> destroyed = new List<GameObject>();
        internal static bool loadPending;
        static bool inFrame;
        static double gameTime;
        static double realTime;

        public static void Run(float seconds)
        {
            // Frames are a fixed 0.02 s, unlike Unity's, which last as long as the device takes:
            // Run(4.5f) makes 225 frames, and the small subtraction keeps Run(0.1f) at 5 frames
            // rather than 6 when the division comes out a hair above 5.
            int frames = (int)Math.Ceiling(seconds / frameLength - 0.0001);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        static void Frame()
        {
            inFrame = true;
            Time.deltaTime = frameLength * Time.timeScale;
            gameTime += Time.deltaTime;
            // Real time advances a full frame whatever timeScale is, so WaitForSecondsRealtime
            // counts simulated unscaled time rather than the wall clock, as Unity does.
            realTime += frameLength;
            Time.time = (float)gameTime;
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
            {
                Call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if ((coroutine.realtime ? realTime : gameTime) >= coroutine.resumeTime - 0.00001)
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (GameObject go in destroyed.ToArray())
            {
                go.transform.SetParent(null, false);
                foreach (GameObject part in go.GetComponentsInChildren<Transform>().Select(t => t.gameObject))
                {
                    objects.Remove(part);
                }
            }
            destroyed.Clear();
            inFrame = false;
            if (loadPending)
            {
                LoadScene();
            }
        }

        static MonoBehaviour[] ActiveBehaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>();
        }

        internal static void Step(Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                more = false;
            }
            if (!more)
            {
                coroutine.done = true;
                return;
            }
            object wait = coroutine.routine.Current;
            coroutine.realtime = wait is WaitForSecondsRealtime;
            if (wait is WaitForSeconds scaled)
            {
                coroutine.resumeTime = gameTime + scaled.seconds;
            }
            else if (wait is WaitForSecondsRealtime unscaled)
            {
                coroutine.resumeTime = realTime + unscaled.seconds;
            }
            else if (wait is Coroutine other && !other.done)
            {
                coroutine.routine = WaitFor(other, coroutine.routine);
                coroutine.resumeTime = gameTime;
            }
            else
            {
                coroutine.resumeTime = gameTime;
            }
        }

        static IEnumerator WaitFor(Coroutine other, IEnumerator rest)
        {
            while (!other.done)
            {
                yield return null;
            }
            while (rest.MoveNext())
            {
                yield return rest.Current;
            }
        }

        internal static void Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                info?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void Awake(IEnumerable<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                Call(behaviour, "Awake");
            }
        }

        internal static void LoadScene()
        {
            // A load asked for during a frame waits for the end of that frame; between frames it
            // happens at once.
            loadPending = inFrame;
            if (inFrame)
            {
                return;
            }
            objects.Clear();
            coroutines.Clear();
            destroyed.Clear();
            SceneManagement.SceneManager.sceneBuilder();
            // Awake reaches every behaviour, including those on inactive objects, unlike Unity,
            // which waits until an inactive object is activated.
            Awake(objects.SelectMany(go => go.components.OfType<MonoBehaviour>()));
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, parent, copies);
            copy.name = original.name + "(Clone)";
            // The copy is shallow: lists and other fields that are not Objects stay shared with
            // the original, and references inside them are not remapped, unlike Unity's
            // Instantiate, which copies serialized fields; only a field that points straight at an
            // object in the copied tree is redirected.
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object inside))
                        {
                            field.SetValue(component, inside);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)memberwiseClone.Invoke(component, null);
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                copies[component] = clone;
            }
            foreach (Transform child in original.transform)
            {
                CloneTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            // Only raises the event; the process keeps running, unlike a Unity player, which
            // exits.
            quitting?.Invoke();
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static Logger unityLogger = new Logger();
        public static bool isDebugBuild = false;

        public static void Log(object message)
        {
            if (unityLogger.logEnabled)
            {
                Console.WriteLine(message);
            }
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return minInclusive + (int)(generator.NextDouble() * (maxExclusive - minInclusive));
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    public static class Mathf
    {
        public static int FloorToInt(float f)
        {
            return (int)Math.Floor(f);
        }

        public static int RoundToInt(float f)
        {
            return (int)Math.Round(f);
        }

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }

        public static int Min(int a, int b)
        {
            return Math.Min(a, b);
        }

        public static int Clamp(int value, int min, int max)
        {
            return Math.Clamp(value, min, max);
        }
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

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        // Unity's order: z, then x, then y.
        public static Quaternion Euler(Vector3 euler)
        {
            double h = Math.PI / 360;
            double cx = Math.Cos(euler.x * h), sx = Math.Sin(euler.x * h);
            double cy = Math.Cos(euler.y * h), sy = Math.Sin(euler.y * h);
            double cz = Math.Cos(euler.z * h), sz = Math.Sin(euler.z * h);
            return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0, 0, 0, 1); }
        }

        public static Color red
        {
            get { return new Color(1, 0, 0, 1); }
        }

        public static Color white
        {
            get { return new Color(1, 1, 1, 1); }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1f;
    }
}

namespace UnityEngine.SceneManagement
{
    // Stand-in for Unity's scene loading: the host registers the builder of the game's one scene.
    public static class SceneManager
    {
        public static Action sceneBuilder;

        /// <summary>
        /// The index is ignored and the single scene from sceneBuilder is rebuilt, unlike Unity,
        /// which loads the scene at that build index.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.LoadScene();
        }
    }
}
