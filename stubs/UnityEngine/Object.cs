// Stand-in for Unity's UnityEngine: objects, components and the scene's GameObjects (state only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Comparisons with null are plain reference comparisons.
    public class Object
    {
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1})", name, GetType().FullName);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        // As in Unity, a component's name is its GameObject's name.
        public override string name
        {
            get { return owner == null ? base.name : owner.name; }
            set
            {
                if (owner == null)
                {
                    base.name = value;
                }
                else
                {
                    owner.name = value;
                }
            }
        }

        // Components of type T on this GameObject and, depth first, on its active children.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(owner.transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            foreach (Component c in t.gameObject.components)
            {
                if (c is T match)
                {
                    found.Add(match);
                }
            }
            foreach (Transform child in t.children)
            {
                if (child.gameObject.activeSelf)
                {
                    Collect(child, found);
                }
            }
        }
    }

    // Scripts define private Start() and FixedUpdate(); the player calls them.
    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        // Every GameObject made since the last scene load (the player lists and unloads them).
        internal static readonly List<GameObject> registry = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        private readonly Transform ownTransform;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.owner = this;
            components.Add(ownTransform);
            registry.Add(this);
        }

        public Transform transform
        {
            get { return ownTransform; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        /// <summary>
        /// SetActive only stores the flag in this stub; Unity also calls OnEnable or OnDisable on
        /// the object's scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T match)
                {
                    return match;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Unity runs a new script's Awake and OnEnable inside AddComponent; this stub only builds
        /// the component and adds it to the list.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (!typeof(Component).IsAssignableFrom(componentType) || componentType == typeof(Transform))
            {
                throw new ArgumentException("AddComponent: not a component type: " + componentType);
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            return c;
        }

        // The first GameObject of that name that is active, its parents too.
        public static GameObject Find(string name)
        {
            // A name containing slashes is compared whole here, whereas Unity reads it as a path
            // through the hierarchy.
            foreach (GameObject g in registry)
            {
                if (g.name == name && PlayerHooks.IsActiveInHierarchy(g))
                {
                    return g;
                }
            }
            return null;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Reparenting here only relinks the child lists; each position is stored apart,
                // so, unlike Unity, moving a parent does not move its children.
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                parentTransform = value;
                if (parentTransform != null)
                {
                    parentTransform.children.Add(this);
                }
            }
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation.Rotated(eulers);
        }
    }
}
