/*
 * Engine stand-in (not Unity): UnityEngine's objects as the scripts use them. Object (a destroyed
 * object compares equal to null), GameObject, Component, Behaviour, MonoBehaviour with its Unity 4
 * shortcuts and coroutines, and Transform with parents and children. The life cycle calls
 * themselves (Awake, Start, Update ...) are made by StandIn.Engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] string objectName;
        [NonSerialized] internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object && this == (Object)o; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        /// <summary>Clones a GameObject with its children and components; see Engine.Clone.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Clone(original, position, rotation);
        }
        /// <summary>Takes effect at the end of the frame, or of the first frame t seconds later.</summary>
        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Activating runs Awake and OnEnable where they are due, deactivating runs OnDisable
        /// and stops the coroutines of the objects that leave the hierarchy.</summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            List<GameObject> tree = Engine.ActiveTree(this);
            active = value;
            if (!parentActive) return;
            foreach (GameObject go in tree)
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                    if (value) Engine.Activate(b); else Engine.Deactivate(b);
        }

        public bool CompareTag(string value) { return tag == value; }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }
        public T[] GetComponents<T>() where T : Component
        {
            return components.OfType<T>().Where(c => !c.destroyed).ToArray();
        }

        /// <summary>Adds the components named by RequireComponent first; on an active object the new
        /// component's Awake and OnEnable run at once.</summary>
        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => r.m_Type0.IsInstanceOfType(c))) AddComponent(r.m_Type0);
            Component added = Attach((Component)Activator.CreateInstance(type));
            if (added is MonoBehaviour && activeInHierarchy) Engine.Activate((MonoBehaviour)added);
            return added;
        }
        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>Calls the method on every script of an active object, with the value when the
        /// method takes one argument.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(b, methodName, value);
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public bool CompareTag(string value) { return owner.CompareTag(value); }

        // The Unity 4 shortcuts.
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        /// <summary>For a script on an active object, turning it on or off runs OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b != null && b.awoken && gameObject.activeInHierarchy) Engine.Call(b, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield, then on from frame to frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        /// <summary>Waits on scaled time, so a timeScale of 0 holds it.</summary>
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    /// <summary>Only the object's own axes are served.</summary>
    public enum Space { Self }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            // Only world position and rotation are restored after re-parenting and localScale
            // stays as it was, whereas Unity also adjusts localScale so that the world scale is
            // kept.
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }
        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale;
                Vector3 p = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
            }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }
        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
            set { rotation = Quaternion.LookRotation(value); }
        }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) { position += TransformDirection(translation); }
        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulerAngles, Space relativeTo = Space.Self)
        {
            // relativeTo is ignored and Space.Self is the only member here, while Unity also
            // offers Space.World, which turns about the world axes instead.
            localRotation = localRotation * Quaternion.Euler(eulerAngles);
        }
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }
        public void LookAt(Transform target, Vector3 worldUp) { LookAt(target.position, worldUp); }
    }
}
