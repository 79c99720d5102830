// Stand-in for the Unity engine: the engine's own work, which the host sets going. It holds the
// scene, runs its frames (Start, FixedUpdate, triggers, Update, then the pending Destroys) and
// copies objects for Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<GameObject> pendingDestroys = new List<GameObject>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // Empties the scene, for a host that builds a new one.
        public static void Reset()
        {
            roots.Clear();
            pendingDestroys.Clear();
            touching.Clear();
            Input.Reset();
            Time.time = 0f;
        }

        public static void RunFrame()
        {
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            // Each frame gives each started script exactly one FixedUpdate, unlike Unity, which
            // runs it on a fixed timestep zero or more times per frame.
            SendToStarted("FixedUpdate");
            RunTriggers();
            SendToStarted("Update");
            foreach (GameObject gameObject in pendingDestroys)
            {
                Destroy(gameObject, true);
            }
            pendingDestroys.Clear();
            Input.EndFrame();
        }

        // The components of every active object in the scene, in tree order.
        internal static List<T> Running<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject root in roots)
            {
                Collect(root, found);
            }
            return found;
        }

        private static void Collect<T>(GameObject gameObject, List<T> found)
        {
            if (gameObject.activeSelf)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is T match)
                    {
                        found.Add(match);
                    }
                }
                foreach (Transform child in gameObject.transform.children)
                {
                    Collect(child.gameObject, found);
                }
            }
        }

        private static void SendToStarted(string method)
        {
            foreach (MonoBehaviour behaviour in Running<MonoBehaviour>())
            {
                if (behaviour.started)
                {
                    Send(behaviour, method);
                }
            }
        }

        // Calls the named method, public or not, if the script declares it and is still live.
        private static void Send(MonoBehaviour behaviour, string method, params object[] arguments)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null && behaviour.gameObject.activeInHierarchy)
            {
                try
                {
                    found.Invoke(behaviour, arguments);
                }
                catch (TargetInvocationException exception)
                {
                    // An exception here leaves the rest of the frame unrun, unlike Unity, which
                    // logs it and goes on with the other scripts.
                    ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                Send(behaviour, "Awake");
            }
        }

        // Sphere colliders of active objects: a pair that starts to overlap gets OnTriggerEnter on
        // both sides, a pair that stops gets OnTriggerExit.
        private static void RunTriggers()
        {
            List<Collider> colliders = Running<Collider>();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    // Any two colliders of active objects trigger when their spheres overlap,
                    // unlike Unity, which needs a trigger collider and a Rigidbody on at least one
                    // side.
                    if ((colliders[i].transform.position - colliders[j].transform.position).magnitude < colliders[i].radius + colliders[j].radius)
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                if (!touching.Contains((a, b)))
                {
                    SendTrigger("OnTriggerEnter", a, b);
                }
            }
            foreach ((Collider a, Collider b) in touching)
            {
                if (!now.Contains((a, b)) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    SendTrigger("OnTriggerExit", a, b);
                }
            }
            touching = now;
        }

        private static void SendTrigger(string method, Collider a, Collider b)
        {
            foreach (MonoBehaviour behaviour in a.gameObject.components.FindAll(c => c is MonoBehaviour))
            {
                Send(behaviour, method, b);
            }
            foreach (MonoBehaviour behaviour in b.gameObject.components.FindAll(c => c is MonoBehaviour))
            {
                Send(behaviour, method, a);
            }
        }

        internal static void Destroy(GameObject gameObject, bool immediate)
        {
            if (!immediate)
            {
                pendingDestroys.Add(gameObject);
            }
            else if (!gameObject.destroyed)
            {
                if (gameObject.transform.parent == null)
                {
                    roots.Remove(gameObject);
                }
                else
                {
                    gameObject.transform.parent.children.Remove(gameObject.transform);
                }
                MarkDestroyed(gameObject);
            }
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (Transform child in gameObject.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        // Copies the tree into the scene as "<name>(Clone)" and points every copied field that
        // referred into the original at the copy's own object; each renderer gets its own material.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    for (Type type = pair.Key.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                    {
                        foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), copies));
                        }
                    }
                }
            }
            foreach (object value in copies.Values)
            {
                if (value is Component component && component.gameObject.activeInHierarchy)
                {
                    Awake(component);
                }
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.rotation = original.transform.rotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    Component componentCopy = (Component)Activator.CreateInstance(component.GetType());
                    copy.Attach(componentCopy);
                    copies[component] = componentCopy;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static object CopyValue(object value, Dictionary<object, object> copies)
        {
            if (value != null && copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is Material material)
            {
                return new Material { color = material.color };
            }
            if (value is Object[] array)
            {
                Object[] arrayCopy = (Object[])array.Clone();
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy[i] = (Object)CopyValue(array[i], copies);
                }
                return arrayCopy;
            }
            return value;
        }
    }
}
