// Stand-in for the Unity engine, not the engine: game objects and components, messages found by
// name, deferred Destroy, Instantiate of a hierarchy and the frame loop that the host calls
// (Engine.Frame). Child positions follow the parent's position and rotation, not its scale.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are queued; destroying a component is ignored in this stub, while
            // Unity removes the component.
            if (obj is GameObject go) Engine.pending.Add(go);
        }

        /// <summary>
        /// Copies the object's hierarchy and components; references inside the copy point at the copy,
        /// and arrays are copied, as a deserialised instance has its own.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // Only a GameObject original is copied here; Unity also accepts a component and clones
            // its object.
            var copy = Copy(original as GameObject, null, map);
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Component); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(component);
                        if (value is Array array)
                        {
                            array = (Array)array.Clone();
                            for (int i = 0; i < array.Length; i++) array.SetValue(Inside(array.GetValue(i), map), i);
                            value = array;
                        }
                        field.SetValue(component, Inside(value, map));
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) copy.Switch(true);
            return copy as T;
        }

        static object Inside(object value, Dictionary<Object, Object> map) =>
            value is Object obj && map.TryGetValue(obj, out var copy) ? copy : value;

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name; Unity appends "(Clone)", which matters for Find
            // by name.
            var go = (GameObject)original.MemberwiseClone();
            map[original] = go;
            go.components = original.components.Select(component =>
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = go;
                if (copy is Behaviour behaviour) behaviour.awoken = behaviour.started = false;
                return (Component)(map[component] = copy);
            }).ToList();
            go.transform.parentField = parent;
            go.transform.children = new List<Transform>();
            parent?.children.Add(go.transform);
            Engine.objects.Add(go);
            foreach (var child in original.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool Live => _enabled && awoken && !gameObject.destroyed && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour { }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (var type in components.Where(type => !typeof(Transform).IsAssignableFrom(type))) AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is Behaviour behaviour && activeInHierarchy) Engine.Wake(behaviour);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Switch(value);
        }

        /// <summary>Wakes or disables the behaviours of a subtree whose activeInHierarchy turned to on.</summary>
        internal void Switch(bool on)
        {
            foreach (var behaviour in components.OfType<Behaviour>())
                if (on) Engine.Wake(behaviour);
                else if (behaviour.enabled) Engine.Send(behaviour, "OnDisable");
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Switch(on);
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy && !go.destroyed);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy && !go.destroyed).ToArray();

        /// <summary>Calls the method on every MonoBehaviour of an active object; the host delivers contacts this way.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (activeInHierarchy)
                foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) Engine.Send(behaviour, methodName, value);
        }
    }

    /// <summary>The host's side of the engine: the objects of the loaded scene and the frame loop.</summary>
    public static class Engine
    {
        public static float frameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> pending = new List<GameObject>();
        static Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Send(Behaviour target, string message, object arg = null)
        {
            var key = (target.GetType(), message);
            if (!_methods.TryGetValue(key, out var method))
                _methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }

        internal static void Wake(Behaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled) Send(behaviour, "OnEnable");
        }

        /// <summary>
        /// Runs one frame: Start for new behaviours, FixedUpdate, the Rigidbody step, the contacts that
        /// the host delivers, Update, then the destroys.
        /// </summary>
        public static void Frame(Action contacts = null)
        {
            Time.deltaTime = frameTime * Time.timeScale;
            // Behaviours that a Start creates get their Start in the same frame.
            for (List<Behaviour> fresh; (fresh = Live().Where(b => !b.started).ToList()).Count > 0;)
                foreach (var behaviour in fresh)
                    if (behaviour.Live && !behaviour.started)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
            // FixedUpdate runs exactly once per frame, with the same deltaTime as Update; Unity
            // runs it zero or more times per frame at a fixed step.
            Run("FixedUpdate");
            foreach (var body in objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Rigidbody>()).ToList())
                body.Step();
            contacts?.Invoke();
            // No LateUpdate is sent in this stub, unlike Unity.
            Run("Update");
            while (pending.Count > 0)
            {
                Remove(pending[0]);
                pending.RemoveAt(0);
            }
        }

        static List<Behaviour> Live() => objects.SelectMany(go => go.components.OfType<Behaviour>()).Where(b => b.Live).ToList();

        static void Run(string message)
        {
            foreach (var behaviour in Live())
                if (behaviour.Live && behaviour.started) Send(behaviour, message);
        }

        static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToList()) Remove(child.gameObject);
            foreach (var behaviour in go.components.OfType<Behaviour>())
            {
                if (behaviour.Live) Send(behaviour, "OnDisable");
                if (behaviour.awoken) Send(behaviour, "OnDestroy");
            }
            go.destroyed = true;
            objects.Remove(go);
            go.transform.parent?.children.Remove(go.transform);
        }

        /// <summary>Removes every object of the scene, as loading another scene does.</summary>
        internal static void Unload()
        {
            foreach (var go in objects.Where(go => go.transform.parent == null).ToList()) Remove(go);
            pending.Clear();
        }
    }
}
