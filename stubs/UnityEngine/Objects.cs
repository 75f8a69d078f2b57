/*
 * Plain stand-in for the Unity engine: objects, components and the scene they live in. Only what
 * the game's scripts and the host example use.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Clones a GameObject, with copies of its components, as a new root object.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // An original that is a component throws InvalidCastException here, unlike Unity,
            // which clones the component's object and returns the clone's component.
            var source = (GameObject)original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            // Child objects are not copied, unlike Unity, which clones the whole hierarchy.
            foreach (Component component in source.Components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.CloneFor(copy));
            }
            return copy;
        }

        /// <summary>
        /// Destruction happens at once, not at the end of the frame as in Unity. A component passed
        /// here takes its whole GameObject with it, where Unity removes only that component.
        /// </summary>
        public static void Destroy(Object target)
        {
            GameObject gameObject = target as GameObject ?? (target as Component)?.gameObject;
            gameObject?.DestroyNow();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.transform.root.gameObject.KeptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Scene = new List<GameObject>();

        internal readonly List<Component> Components = new List<Component>();
        internal bool KeptOnLoad;
        internal bool Destroyed;

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            activeSelf = true;
            Attach(new Transform());
            Scene.Add(this);
        }

        public string tag { get; set; }
        public bool activeSelf { get; private set; }
        public Transform transform { get { return (Transform)Components[0]; } }
        public GameObject gameObject { get { return this; } }

        internal bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
        }

        public T GetComponent<T>()
        {
            return Components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Switching an object off sends no OnDisable and leaves its coroutines running, unlike
        /// Unity, which does both.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value && activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in transform.GetComponentsInChildren<MonoBehaviour>())
                {
                    behaviour.EnableIfLoaded();
                }
            }
        }

        /// <summary>
        /// Matches the exact name only; Unity also accepts a path with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        internal void DestroyNow()
        {
            if (Destroyed)
            {
                return;
            }
            foreach (Transform child in transform.Children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            Destroyed = true;
            Scene.Remove(this);
            transform.SetParent(null);
            foreach (MonoBehaviour behaviour in Components.OfType<MonoBehaviour>())
            {
                EngineLoop.StopCoroutines(behaviour);
                EngineLoop.Send(behaviour, "OnDestroy");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object's components of type T first, then its active children's, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>(gameObject.Components.OfType<T>());
            foreach (Transform child in transform.Children.Where(c => c.gameObject.activeSelf))
            {
                found.AddRange(child.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        internal Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            // Turning a behaviour off sends no OnDisable here, unlike Unity.
            set
            {
                bool turnedOn = value && !_enabled;
                _enabled = value;
                if (turnedOn)
                {
                    OnEnabledChanged();
                }
            }
        }

        internal virtual void OnEnabledChanged()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Loaded;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineLoop.StartCoroutine(this, routine);
        }

        internal override void OnEnabledChanged()
        {
            EnableIfLoaded();
        }

        internal void EnableIfLoaded()
        {
            if (Loaded && enabled && gameObject.activeInHierarchy)
            {
                EngineLoop.Send(this, "OnEnable");
            }
        }
    }

    /// <summary>
    /// Position, rotation and scale, each kept relative to the parent.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> Children = new List<Transform>();
        private Vector3 _localPosition;

        public Transform parent { get; private set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        internal Transform root { get { return parent == null ? this : parent.root; } }

        internal Vector3 lossyScale
        {
            get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parent == null ? _localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, _localPosition); }
            set { _localPosition = parent == null ? value : Vector3.Unscale(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        /// <summary>
        /// Keeps the world position and rotation, as Unity does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parent?.Children.Remove(this);
            parent = newParent;
            newParent?.Children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public IEnumerator GetEnumerator()
        {
            return Children.ToArray().GetEnumerator();
        }

        /// <summary>
        /// Moves along the transform's own axes.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        /// <summary>
        /// Turns about an axis of the transform's own, by degrees.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        internal string path
        {
            get { return parent == null ? gameObject.name : parent.path + "/" + gameObject.name; }
        }
    }
}
