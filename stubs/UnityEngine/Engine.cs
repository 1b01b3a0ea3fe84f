// Stand-in for the engine: the frame loop, coroutines, scene loading and trigger contacts, with the
// few hooks that the host (the example) needs: scenes registered by name, frames run by game time,
// keys held down, and the live objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Each frame advances game time by this step times Time.timeScale.</summary>
        public const float FrameStep = 0.02f;
        public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();

        internal class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator routine;
            internal string name;
            internal float wakeTime;
            internal int wakeFrame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static bool building;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static bool inFrame;
        private static string pendingScene;
        private static float fixedTimeLeft;
        private static int frame;

        /// <summary>The objects of the loaded scene and those made since, in creation order.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects; }
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>The first component of that type on an active object.</summary>
        public static Component Find(Type type)
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);
        }

        /// <summary>Runs the frames of that many seconds at FrameStep each.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameStep); i > 0; i--)
            {
                Frame();
            }
        }

        /// <summary>Drops the old scene (OnDisable runs), builds the new one, then wakes its active objects
        /// in creation order. Asked for during a frame, it happens at the frame's end.</summary>
        internal static void LoadScene(string name)
        {
            if (inFrame)
            {
                pendingScene = name;
                return;
            }
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                // Unloading the scene here sends OnDisable but never OnDestroy, which Unity also
                // sends to every object of the old scene.
                root.SetActive(false);
            }
            objects.Clear();
            routines.Clear();
            contacts.Clear();
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject obj in objects.ToList())
            {
                foreach (Component component in obj.components.ToList())
                {
                    Wake(component);
                }
            }
        }

        private static void Frame()
        {
            inFrame = true;
            frame++;
            // Every frame lasts exactly FrameStep scaled by timeScale, so Time.time follows the
            // frame count and not real time, as it would in Unity.
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.started && behaviour.live)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            for (fixedTimeLeft += Time.deltaTime; fixedTimeLeft >= Time.fixedDeltaTime; fixedTimeLeft -= Time.fixedDeltaTime)
            {
                Call("FixedUpdate");
                Contacts();
            }
            Call("Update");
            foreach (Routine routine in routines.Where(r => r.wakeTime <= Time.time && r.wakeFrame < frame).ToList())
            {
                if (routines.Contains(routine) && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            Call("LateUpdate");
            inFrame = false;
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        private static List<MonoBehaviour> Live()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        private static void Call(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (behaviour.live && behaviour.started)
                {
                    Send(behaviour, message);
                }
            }
        }

        /// <summary>Calls the behaviour's method of that name, if it has one.</summary>
        internal static object Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            var key = (behaviour.GetType(), message);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                methods[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }

        /// <summary>Awake the first time the object is active, then OnEnable while it is enabled.</summary>
        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour behaviour) || !behaviour.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                Send(behaviour, "Awake");
            }
            if (behaviour.enabled && !behaviour.live && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.live = true;
                Send(behaviour, "OnEnable");
            }
        }

        internal static void Activate(GameObject obj)
        {
            foreach (Component component in obj.components.ToList())
            {
                Wake(component);
            }
            foreach (Transform child in obj.transform.children.ToList())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>OnDisable on the object and its active children; their coroutines stop.</summary>
        internal static void Deactivate(GameObject obj)
        {
            foreach (MonoBehaviour behaviour in obj.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Send(behaviour, "OnDisable");
                }
            }
            routines.RemoveAll(r => r.owner != null && r.owner.gameObject == obj);
            foreach (Transform child in obj.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void Drop(GameObject obj)
        {
            objects.Remove(obj);
            foreach (Transform child in obj.transform.children)
            {
                Drop(child.gameObject);
            }
        }

        internal static IEnumerator DestroyAfter(GameObject obj, float t)
        {
            yield return new WaitForSeconds(t);
            Object.Destroy(obj);
        }

        /// <summary>Runs the coroutine to its first yield; it goes on later unless it ended or its object
        /// went inactive meanwhile. An owner of null is never stopped.</summary>
        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            // If the owner is inactive, this returns without starting the coroutine and without
            // any report. Unity also refuses to start it, but it logs an error.
            if (owner != null && !owner.gameObject.activeInHierarchy)
            {
                return;
            }
            var started = new Routine { owner = owner, routine = routine, name = name };
            if (Step(started) && (owner == null || owner.gameObject.activeInHierarchy))
            {
                routines.Add(started);
            }
        }

        private static bool Step(Routine routine)
        {
            if (!routine.routine.MoveNext())
            {
                return false;
            }
            // Only WaitForSeconds delays by time here. Any other yielded value, including a nested
            // coroutine, resumes on the next frame, whereas Unity waits for a nested coroutine to
            // finish.
            routine.wakeTime = Time.time + (routine.routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
            routine.wakeFrame = frame;
            return true;
        }

        /// <summary>OnTriggerEnter on both objects when a trigger starts to overlap another collider.</summary>
        private static void Contacts()
        {
            // Only OnTriggerEnter is ever sent. Unity also sends OnTriggerStay and OnTriggerExit,
            // and OnCollisionEnter between two non-trigger colliders, which this code skips
            // entirely.
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Every collider is treated as a sphere of its radius around its transform
                    // position. Scale, shape and layers are ignored, unlike in Unity's physics.
                    if ((a.isTrigger || b.isTrigger) && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                    {
                        touching.Add((a, b));
                        if (!contacts.Contains((a, b)))
                        {
                            TriggerEnter(a, b);
                            TriggerEnter(b, a);
                        }
                    }
                }
            }
            contacts = touching;
        }

        private static void TriggerEnter(Collider collider, Collider other)
        {
            foreach (MonoBehaviour behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (behaviour.live)
                {
                    Send(behaviour, "OnTriggerEnter", other);
                }
            }
        }

        /// <summary>The original's objects and components, not yet awake; copies maps each to its copy.</summary>
        internal static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { tag = original.tag, layer = original.layer };
            copy.activeSelf = parent != null && original.activeSelf;
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        internal static void CopyFields(Component from, Component to, Dictionary<object, object> copies)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                if (type == typeof(MonoBehaviour))
                {
                    continue;
                }
                // Private fields are copied too, while Unity's Instantiate copies only serialized
                // fields. The MonoBehaviour level is skipped, so the copy's awake, live and
                // started flags start false.
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    field.SetValue(to, value != null && copies.TryGetValue(value, out object copy) ? copy : value);
                }
            }
        }
    }
}
