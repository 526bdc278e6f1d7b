// Stand-in for the Unity engine's objects and components (UnityEngine.dll), with only what the
// game's scripts, the host example and the tests use. Not the engine: nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Engine.Activated(this, !was);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Awake, then OnEnable, run at once on an active object; on an inactive one they wait until
        // it becomes active in the hierarchy.
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    t.Take(transform);
                    components.Remove(transform);
                }
                transform = t;
            }
            components.Add(c);
            if (activeInHierarchy && c is MonoBehaviour m)
            {
                m.Enable();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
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
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only stores the flag and runs no OnEnable or OnDisable, unlike Unity,
        /// which calls them when a script on an active object is switched.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
            {
                Call("OnEnable");
            }
        }

        internal MethodInfo Method(string methodName)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        }

        internal object Call(string methodName)
        {
            MethodInfo m = Method(methodName);
            try
            {
                return m == null ? null : m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.Later(this, methodName, null, time);
        }

        public void StartCoroutine(string methodName)
        {
            if (Method(methodName) == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return;
            }
            StartCoroutine((IEnumerator)Call(methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Later(this, null, routine, 0);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// The local position and scale stay as they are, where Unity's one-argument SetParent
        /// keeps the world position instead.
        /// </summary>
        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// Adds the offsets to the local position as given; Unity's Translate moves along the
        /// object's own axes in world space, which differs under rotation or a scaled parent.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            localPosition = new Vector3(localPosition.x + x, localPosition.y + y, localPosition.z + z);
        }

        // A RectTransform takes the place of the object's Transform, keeping where it stands.
        internal void Take(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            parent = old.parent;
            parent?.children[parent.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            children.ForEach(c => c.parent = this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
