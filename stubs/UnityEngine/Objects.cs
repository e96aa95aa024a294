// A plain stand-in for the Unity engine, not the engine: objects, components and transforms, with only
// the members that the game's scripts, the example and the tests call.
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

        // As in the engine, a destroyed object equals null and is false.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (a || b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Clones the original's object with its children and components; public fields are copied, references
        /// into the cloned hierarchy point at the clone's own parts, and each material is copied.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.cloneInto(map, null);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                // Only public fields are copied, unlike Unity, which also copies private fields
                // marked SerializeField, so those keep their defaults in the clone.
                foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    object value = f.GetValue(pair.Key);
                    if (value is Object o && map.TryGetValue(o, out Object own)) value = own;
                    else if (value is Material m) value = new Material { color = m.color };
                    f.SetValue(pair.Value, value);
                }
            }
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (Component c in map.Values.OfType<Component>().ToList()) Engine.call(c, "Awake");
            return (T)map[original];
        }

        /// <summary>Destroys the object at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // The cast means destroying a component throws here, unlike Unity, which removes just
            // that component.
            Engine.doomed.Add((GameObject)obj);
        }

        /// <summary>The active components of the type in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.attach(this);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// No OnEnable or OnDisable is sent, unlike Unity, which calls them when the active state
        /// changes.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Adds the component; its Awake runs at once when the object is active.</summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.attach(this);
            components.Add(c);
            // On an inactive object Engine.call skips Awake, and this stub never runs it later,
            // unlike Unity, which runs it when the object is first activated.
            Engine.call(c, "Awake");
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Calls the method of that name on every component of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToList()) Engine.call(c, methodName);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal GameObject cloneInto(Dictionary<Object, Object> map, Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.parent = parent;
            transform.copyPoseTo(copy.transform);
            foreach (Component c in components)
            {
                Component made = (Component)Activator.CreateInstance(c.GetType());
                made.attach(copy);
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in transform.children) child.gameObject.cloneInto(map, copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        GameObject owner;
        internal bool started;

        internal void attach(GameObject o) => owner = o;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public bool CompareTag(string tag) => owner.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Position and rotation are kept relative to the parent, so children follow it.
    /// </summary>
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world pose.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);
        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal void copyPoseTo(Transform t)
        {
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            t.localScale = localScale;
        }
    }
}
