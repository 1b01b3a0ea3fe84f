// Stand-in for the engine: objects, components and behaviours, with the life cycle that Engine runs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// A copy of the original with its children and its components' field values, awake and
        /// enabled; references inside the original point to their copies.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copies = new Dictionary<object, object>();
            GameObject copy = Engine.Copy(original, null, copies);
            foreach (KeyValuePair<object, object> pair in copies)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    Engine.CopyFields(component, (Component)pair.Value, copies);
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            // The clone always ends up active, even when the original is inactive. Unity's
            // Instantiate gives a clone that is as active as its original.
            copy.SetActive(true);
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0f)
        {
            if (t > 0f)
            {
                Engine.StartRoutine(null, Engine.DestroyAfter(obj, t), null);
                return;
            }
            // Destroy here deactivates and removes the object at once, sending OnDisable but no
            // OnDestroy. Unity delays destruction until after the current Update loop and sends
            // OnDestroy.
            obj.SetActive(false);
            Engine.Drop(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        /// <summary>With typeof(RectTransform) among the types, the object's transform is a RectTransform.</summary>
        public GameObject(string name, params System.Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (System.Type type in types.Where(type => type != typeof(RectTransform)))
            {
                Attach((Component)System.Activator.CreateInstance(type));
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelf)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (Engine.building || !Engine.objects.Contains(this))
            {
                return;
            }
            if (!wasActive && activeInHierarchy)
            {
                Engine.Activate(this);
            }
            else if (wasActive && !activeInHierarchy)
            {
                Engine.Deactivate(this);
            }
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = Attach(new T());
            if (!Engine.building && activeInHierarchy)
            {
                Engine.Wake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return gameObject.GetComponentsInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here: changing it sends no OnEnable or OnDisable and does not stop
        /// Update. In Unity, disabling a behaviour does both.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartRoutine(this, routine, null);
        }

        /// <summary>Starts the method of that name; only this form can be stopped by name.</summary>
        public void StartCoroutine(string methodName, object value = null)
        {
            Engine.StartRoutine(this, (IEnumerator)Engine.Send(this, methodName, value), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.name == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            Engine.routines.RemoveAll(r => r.owner == this && r.routine == routine);
        }

        public void Invoke(string methodName, float time)
        {
            StartCoroutine(InvokeAfter(methodName, time));
        }

        private IEnumerator InvokeAfter(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }
}
