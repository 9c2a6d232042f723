// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform, with the members the scripts call. Not Unity's code: written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original) => Instantiate(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Instantiate(original, (Vector3?)position, rotation);

        // Copies the object with its components; the copy wakes in the scene at the given place.
        static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = new GameObject(source.name + "(Clone)", true, false);
            var from = source.transform;
            // The copy keeps the original's parent, unlike Unity, where a copy made without a
            // parent argument sits at the scene root.
            copy.transform.parent = from.parent;
            copy.transform.localPosition = from.localPosition;
            copy.transform.rotation = rotation ?? from.rotation;
            copy.transform.localScale = from.localScale;
            if (position != null) copy.transform.position = position.Value;
            // Only the components are copied and child objects are left behind, unlike Unity,
            // which copies the whole hierarchy under the original.
            foreach (var c in source.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(clone);
            }
            copy.activeSelf = source.activeSelf;
            Engine.objects.Add(copy);
            foreach (var c in copy.components.ToArray()) copy.Wake(c);
            return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
        }

        public static void Destroy(Object obj)
        {
            if (obj is Component c)
            {
                // Destroys at once, unlike Unity, which waits until the end of the current frame.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            go.destroyed = true;
            foreach (var part in go.components) part.destroyed = true;
            Engine.objects.Remove(go);
        }

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;

        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, keep;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name) : this(name, true, true) { }

        internal GameObject(string name, bool inScene, bool register)
        {
            this.name = name;
            this.inScene = inScene;
            components.Add(new Transform { gameObject = this });
            if (register) Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            var c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            Wake(c);
            return c;
        }

        // Awake once, then OnEnable, for a component of an active object in the scene.
        internal void Wake(Component c)
        {
            if (!inScene || destroyed || !activeInHierarchy || !(c is MonoBehaviour b) || !b.enabled) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Engine.Call(b, "Awake");
            }
            if (!destroyed) Engine.Call(b, "OnEnable");
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var c in components.ToArray())
            {
                if (value) Wake(c);
                else if (c is MonoBehaviour b && b.awoken && b.enabled)
                {
                    Engine.Call(b, "OnDisable");
                    Engine.StopCoroutines(b);
                }
            }
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value = null)
        {
            var receivers = activeInHierarchy ? components.OfType<MonoBehaviour>().Where(b => Engine.Find(b.GetType(), methodName) != null).ToList() : new List<MonoBehaviour>();
            foreach (var b in receivers) Engine.Call(b, methodName, value);
            if (receivers.Count == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Camera camera => GetComponent<Camera>();
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it runs no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.Find(GetType(), methodName).Invoke(this, null));
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    // Positions only: a child moves with its parent; rotation and scale are its own.
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public void Translate(Vector3 translation) => position += rotation * translation;
    }
}
