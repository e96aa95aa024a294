// A plain stand-in for the Unity engine, not the engine: the host's calls (step a frame, empty the scene),
// the scripts' lifecycle found by name, and a physics step of moving bodies and overlapping boxes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Empties the scene, the prefabs and the input.</summary>
        public static void Clear()
        {
            foreach (GameObject o in objects.ToList()) destroyNow(o);
            doomed.Clear();
            touching.Clear();
            Physics.ignored.Clear();
            Resources.assets.Clear();
            Input.Clear();
        }

        /// <summary>
        /// Steps one frame: Start where due, FixedUpdate, the physics step, Update, LateUpdate, then the
        /// destroys of the frame.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            run("Start");
            // FixedUpdate runs exactly once per Step with the frame's deltaTime, unlike Unity,
            // which runs it zero or more times per frame on its fixed timestep.
            run("FixedUpdate");
            physics(deltaTime);
            run("Update");
            run("LateUpdate");
            foreach (GameObject o in doomed.ToList())
            {
                o.transform.parent?.children.Remove(o.transform);
                destroyNow(o);
            }
            doomed.Clear();
        }

        static void run(string method)
        {
            foreach (GameObject o in objects.ToArray())
            {
                foreach (Component c in o.components.ToArray())
                {
                    if (c is Behaviour b && !b.enabled) continue;
                    if (!c.started && o.activeInHierarchy)
                    {
                        c.started = true;
                        call(c, "Start");
                    }
                    if (method != "Start") call(c, method);
                }
            }
        }

        /// <summary>
        /// Calls the method of that name found on the component's class or its bases, private ones too;
        /// an exception is written to standard error and the frame goes on.
        /// </summary>
        internal static void call(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = c.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            if (method == null || c.destroyed || !c.gameObject.activeInHierarchy) return;
            try
            {
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static void physics(float dt)
        {
            List<GameObject> live = objects.Where(o => o.activeInHierarchy).ToList();
            foreach (Rigidbody rb in live.SelectMany(o => o.components.OfType<Rigidbody>()))
            {
                if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f * dt, 0);
                // Bodies move by velocity alone here: solid boxes pass through each other, unlike
                // Unity, which pushes colliding bodies apart.
                rb.transform.position += rb.velocity * dt;
            }
            // Sweep along x: boxes sorted by their lower x edge only meet those that start before they end.
            var boxes = live.SelectMany(o => o.components.OfType<Collider>())
                .Select(c => (collider: c, root: c.root, body: c.attachedRigidbody != null, min: c.bounds.min, max: c.bounds.max))
                .OrderBy(b => b.min.x).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x < boxes[i].max.x; j++)
                {
                    var a = boxes[i];
                    var b = boxes[j];
                    if (a.root == b.root || !(a.body || b.body) || Physics.ignored.Contains((a.collider, b.collider))) continue;
                    if (a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
                    {
                        now.Add(a.collider.id < b.collider.id ? (a.collider, b.collider) : (b.collider, a.collider));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                bool isNew = !touching.Contains((a, b));
                if (!a.isTrigger && !b.isTrigger)
                {
                    // Only OnCollisionEnter is sent for solid pairs; this stub never sends
                    // OnCollisionStay or OnCollisionExit, which Unity does.
                    if (isNew) sendBoth(a, b, "OnCollisionEnter", new Collision(b), new Collision(a));
                }
                else sendBoth(a, b, isNew ? "OnTriggerEnter" : "OnTriggerStay", b, a);
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                sendBoth(a, b, "OnTriggerExit", b, a);
            }
            touching = now;
        }

        static void sendBoth(Collider a, Collider b, string message, object toA, object toB)
        {
            foreach (Component c in a.gameObject.components.ToList()) call(c, message, toA);
            foreach (Component c in b.gameObject.components.ToList()) call(c, message, toB);
        }

        internal static void removeFromScene(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children) removeFromScene(child.gameObject);
        }

        static void destroyNow(GameObject o)
        {
            objects.Remove(o);
            o.destroyed = o.transform.destroyed = true;
            foreach (Component c in o.components) c.destroyed = true;
            foreach (Transform child in o.transform.children) destroyNow(child.gameObject);
        }
    }
}
