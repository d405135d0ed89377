// A stand-in for the Unity engine: its objects, components and the frame loop that runs their
// lifecycle methods and coroutines. Only what the game's scripts and its start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static GameObject Instantiate(GameObject original)
        {
            return Instantiate(original, original.transform.position, original.transform.rotation);
        }

        /// <summary>
        /// A live copy: copies of the original's components with their public fields; a field that
        /// points into the original points into the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.parent = parent;
            Dictionary<object, object> copies = new Dictionary<object, object> { [original] = copy };
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.AddComponent(component.GetType());
            }
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(component);
                    field.SetValue(copies[component], value != null && copies.TryGetValue(value, out object mapped) ? mapped : value);
                }
            }
            return copy;
        }

        /// <summary>
        /// Live, active objects' components of a type, in the order they were made.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag { get; set; }
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }

        /// <summary>
        /// A live object in the scene.
        /// </summary>
        public GameObject(string name) : this(name, true) { }

        private GameObject(string name, bool live)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (live)
            {
                Engine.objects.Add(this);
            }
        }

        /// <summary>
        /// A prefab: not live, so it gets no lifecycle calls and is not found, until instantiated.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// Searches this object, then its children and theirs.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            return found != null ? found : Engine.objects.Where(o => o.transform.parent == transform)
                .Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs to the first yield now, then on in the frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(new Engine.Coroutine { owner = this, routine = routine });
        }
    }

    /// <summary>
    /// The engine's frame loop, which the start drives; not part of the engine's own API.
    /// </summary>
    public static class Engine
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public float resumeAt;
            public int yieldedIn;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static float time;
        private static int frame;

        /// <summary>
        /// Destroys every live object, as loading a new scene does.
        /// </summary>
        public static void Reset()
        {
            doomed.AddRange(objects);
            EndFrame();
        }

        /// <summary>
        /// Awake and OnEnable, then Start, of each new component (again for those that made more);
        /// Update of each; the waiting coroutines; then the frame's destroys.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            frame++;
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                fresh.ForEach(b => { Call(b, "Awake"); Call(b, "OnEnable"); });
                fresh.ForEach(b => { b.started = true; Call(b, "Start"); });
            }
            Behaviours().ForEach(b => Call(b, "Update"));
            coroutines.Where(c => c.yieldedIn < frame && time >= c.resumeAt).ToList().ForEach(Step);
            EndFrame();
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            if (!coroutine.owner.destroyed && coroutine.routine.MoveNext())
            {
                WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
                coroutine.resumeAt = time + (wait == null ? 0 : wait.seconds);
                coroutine.yieldedIn = frame;
                coroutines.Add(coroutine);
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        }

        private static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(behaviour, null);
        }

        private static void EndFrame()
        {
            foreach (Object obj in doomed.ToList())
            {
                obj.destroyed = true;
                if (obj is GameObject gameObject)
                {
                    gameObject.components.ForEach(c => c.destroyed = true);
                    objects.Remove(gameObject);
                }
                else if (obj is Component component)
                {
                    component.gameObject.components.Remove(component);
                }
            }
            doomed.Clear();
            coroutines.RemoveAll(c => c.owner.destroyed);
        }
    }
}
