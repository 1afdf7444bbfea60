// Stand-in for the Unity engine, not the real one: scene objects, components and the script base
// class, written from how the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
#pragma warning disable 660, 661
    /// <summary>
    /// A destroyed object compares equal to null from the end of the frame it was destroyed in.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj)
        {
            if (obj != null) Host.destroyQueue.Add(obj);
        }

        /// <summary>
        /// Copies the object with its children and its components' fields into the scene, where it
        /// gets Awake at once and Start before its first Update.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            // The copy keeps the source's name as it is; Unity names an instantiated copy with
            // "(Clone)" appended.
            GameObject copy = source.Copy(null, map);
            foreach (Object o in map.Values)
            {
                if (o is Component c) Host.Remap(c, map);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.AwakeTree(copy);
            return original is GameObject ? copy : map[original];
        }

        /// <summary>
        /// Gives the bare name; Unity's Object.ToString adds the type in parentheses after it, as
        /// in "name (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        bool active = true;

        /// <summary>A RectTransform among the types makes it the object's transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Host.scene.Add(this);
            foreach (Type t in components)
            {
                if (t != typeof(RectTransform)) AddComponent(t);
            }
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.AwakeTree(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found) return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T found) list.Add(found);
            }
            return list.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour) Host.AwakeTree(this);
            return c;
        }

        /// <summary>Active objects of the scene only.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Host.scene)
            {
                // Only whole names match; Unity's GameObject.Find also takes a path such as
                // "Parent/Child".
                if (g.name == name && g.activeInHierarchy) return g;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that no object has gives an empty array here; Unity throws a UnityException
            // for a tag that is not defined in the project's tag list.
            return Host.scene.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            map[this] = copy;
            copy.tag = tag;
            copy.active = active;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c == transform || c.destroyed) continue;
                Component cc = c.Clone();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// MemberwiseClone copies every field, private and unserialized ones included; Unity's
        /// Instantiate copies only serialized fields and leaves the rest as a new instance has
        /// them.
        /// </summary>
        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// The base of the game's scripts. The host calls their messages, public or private, as the
    /// engine does: Awake, Start, Update, LateUpdate, OnGUI, OnTriggerEnter and OnTriggerExit.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Clone()
        {
            MonoBehaviour c = (MonoBehaviour)base.Clone();
            c.awoken = c.started = false;
            return c;
        }

        public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Host.Message(GetType(), methodName).Invoke(this, null));
        }

        /// <summary>Calls the method after time seconds, then every repeatRate seconds, in play time.</summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, at = Host.clock + time, every = repeatRate });
        }
    }

    /// <summary>
    /// A child moves and turns with its parent. Translate and Rotate work in the object's own space.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        Quaternion local = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Quaternion localRotation { get { return local; } set { local = value.Normalized(); } }

        public Vector3 position
        {
            // The parent's localScale is not applied; Unity scales localPosition by the parent's
            // scale, so a child at (1, 0, 0) under a parent scaled by 2 is 2 units away there and
            // 1 here.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? local : parentTransform.rotation * local; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Rotate(Vector3 eulerAngles) { localRotation = local * Quaternion.Euler(eulerAngles); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d, Vector3.up);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public Transform Find(string name)
        {
            // Matches direct children by name only; Unity's Transform.Find also takes a path such
            // as "Arm/Hand" to search deeper.
            return children.Find(c => c.name == name && !c.destroyed);
        }

        public Transform FindChild(string name) { return Find(name); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }
}
