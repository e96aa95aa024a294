// A plain stand-in for the Unity engine, not the engine: bodies, box colliders, renderers, prefabs, and the
// UI, text and navigation parts that the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    /// <summary>Moves by its velocity each physics step; gravity only where it is turned on.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
        }
    }

    /// <summary>A box of its size times the object's scale, at the object's position.</summary>
    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        // Orders each pair of colliders the same way every frame.
        static int made;
        internal readonly int id = ++made;

        internal Transform root
        {
            get
            {
                Transform t = transform;
                while (t.parent != null) t = t.parent;
                return t;
            }
        }
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    foreach (Component c in t.gameObject.components)
                    {
                        if (c is Rigidbody rb) return rb;
                    }
                }
                return null;
            }
        }
        internal (Vector3 min, Vector3 max) bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                Vector3 half = new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z) * 0.5f;
                Vector3 centre = transform.position;
                return (centre - half, centre + half);
            }
        }
    }

    public class Collision
    {
        public Collider collider;
        public Collision(Collider collider) { this.collider = collider; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider a, Collider b)
        {
            ignored.Add((a, b));
            ignored.Add((b, a));
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        /// <summary>A host call: the built object leaves the scene and becomes the asset at the path.</summary>
        public static void Register(string path, GameObject asset)
        {
            Engine.removeFromScene(asset);
            assets[path] = asset;
        }

        /// <summary>The asset at the path, or its component of the type.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!assets.TryGetValue(path, out GameObject asset)) return null;
            if (systemTypeInstance == typeof(GameObject)) return asset;
            return asset.components.FirstOrDefault(systemTypeInstance.IsInstanceOfType);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float maxValue = 1;
        float current;

        /// <summary>Kept between 0 and maxValue.</summary>
        public float value
        {
            get => current;
            set => current = Mathf.Clamp(value, 0, maxValue);
        }
        public float normalizedValue => maxValue == 0 ? 0 : current / maxValue;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object straight toward the destination on the floor's plane, at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 destination;
        bool hasDestination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
            return true;
        }

        void Update()
        {
            Vector3 way = destination - transform.position;
            way.y = 0;
            float distance = way.magnitude;
            if (!hasDestination || distance <= stoppingDistance) return;
            transform.position += way * (MathF.Min(speed * Time.deltaTime, distance) / distance);
        }
    }
}

namespace UnityEngine.UIElements { }

namespace UnityEngine.SceneManagement { }

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
