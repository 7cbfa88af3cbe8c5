// Stand-in for Unity's engine (UnityEngine): objects, game objects, components and their
// messages, written from what the game's scripts call. It is not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) {
            bool aLive = a, bLive = b;
            return aLive && bLive ? ReferenceEquals(a, b) : aLive == bLive;
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Host.Clone(original, null, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
        /// <summary>Deferred to the end of the frame, as in Unity.</summary>
        public static void Destroy(Object obj) { if (obj) Host.doomed.Add(obj); }
        /// <summary>
        /// A child object marks its root to be kept here, while Unity keeps only root objects and
        /// ignores a child with a warning.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) {
            GameObject g = obj as GameObject ?? ((Component)obj).gameObject;
            g.transform.root.gameObject.keep = true;
        }
        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object { return Host.Live().SelectMany(g => g.components).OfType<T>().ToArray(); }
    }

    public class ScriptableObject : Object {
        /// <summary>
        /// No Awake or OnEnable is sent here, unlike Unity's CreateInstance.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal bool active = true, keep, asset;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            asset = Host.buildingAssets;
            transform = new Transform();
            Attach(transform);
            if (!asset) {
                Host.scene.Add(this);
            }
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public bool CompareTag(string other) { return tag == other; }

        internal void Attach(Component c) {
            c.owner = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component {
            T c = Activator.CreateInstance<T>();
            Attach(c);
            Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type) {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponentsInChildren<T>() {
            return transform.Subtree().Where(t => t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.components).OfType<T>().ToArray();
        }

        /// <summary>Sends OnEnable or OnDisable, and Awake on first activation, to the scripts whose
        /// object changes state.</summary>
        public void SetActive(bool value) {
            List<GameObject> tree = transform.Subtree().Select(t => t.gameObject).ToList();
            List<GameObject> before = tree.Where(g => g.activeInHierarchy).ToList();
            active = value;
            foreach (GameObject g in tree) {
                if (g.activeInHierarchy == before.Contains(g)) {
                    continue;
                }
                foreach (Component c in g.components.ToList()) {
                    if (g.activeInHierarchy) {
                        Host.Wake(c);
                    } else if (c is Behaviour b && b.awoken && b.enabled) {
                        Host.Send(b, "OnDisable");
                    }
                }
            }
        }

        /// <summary>Calls the named method on each script of an active object, as Unity does.</summary>
        public void SendMessage(string methodName, object value = null) {
            if (!activeInHierarchy) {
                return;
            }
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
                Host.Send(b, methodName, value);
            }
        }

        public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.Live().FirstOrDefault(g => g.tag == tag); }
    }

    public class Component : Object {
        internal GameObject owner;

        public override string name { get { return owner.name; } set { owner.name = value; } }
        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public bool CompareTag(string other) { return owner.CompareTag(other); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
    }

    public class Behaviour : Component {
        bool on = true;
        internal bool awoken, started;

        public bool enabled {
            get { return on; }
            set {
                if (on == value) {
                    return;
                }
                on = value;
                if (awoken && gameObject.activeInHierarchy) {
                    Host.Send(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class Coroutine {
    }

    public class MonoBehaviour : Behaviour {
        /// <summary>Runs to the first yield now; the host resumes it once a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                Host.routines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
            }
            return new Coroutine();
        }

        public Coroutine StartCoroutine(string methodName) {
            return StartCoroutine((IEnumerator)Host.Send(this, methodName));
        }
    }

    public class Transform : Component {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        /// <summary>Keeps the world pose, as Unity does.</summary>
        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (value != null) {
                    value.children.Add(this);
                }
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only a direct child's exact name matches here, unlike Unity, where a name with '/' walks
        /// a path.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(t => t.name == childName); }
        public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

        internal IEnumerable<Transform> Subtree() {
            return new[] { this }.Concat(children.ToList().SelectMany(c => c.Subtree()));
        }
    }
}
