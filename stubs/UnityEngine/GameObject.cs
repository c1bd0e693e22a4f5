// Stands in for Unity's UnityEngine.GameObject: a named object in the hierarchy that holds
// components, can be switched on and off, and can be found by path.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An object of the scene: a transform, components and an active flag.</summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        private bool active = true;

        /// <summary>Makes an active object at the root of the scene.</summary>
        public GameObject(string name) : this(name, true)
        {
        }

        /// <summary>Makes an object, in the scene or (for a copy being built) not yet.</summary>
        internal GameObject(string name, bool register)
        {
            this.name = name;
            transform = new RectTransform();
            AttachComponent(transform);
            if (register)
            {
                Engine.Register(this);
            }
        }

        /// <summary>Its transform, always a RectTransform.</summary>
        public Transform transform { get; }

        /// <summary>This object itself.</summary>
        public GameObject gameObject => this;

        /// <summary>Its own active flag.</summary>
        public bool activeSelf => active;

        /// <summary>True when it and all its parents are active.</summary>
        public bool activeInHierarchy
        {
            get
            {
                if (IsDestroyed)
                {
                    return false;
                }

                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.gameObject.active)
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>Sets the flag with no message, for a copy being built.</summary>
        internal void SetActiveRaw(bool value)
        {
            active = value;
        }

        /// <summary>Switches the object on or off, sending OnEnable or OnDisable to what changes.</summary>
        public void SetActive(bool value)
        {
            if (active == value || IsDestroyed)
            {
                return;
            }

            bool wasActive = activeInHierarchy;
            active = value;
            bool isActive = activeInHierarchy;

            if (!wasActive && isActive)
            {
                Engine.Activate(this);
            }
            else if (wasActive && !isActive)
            {
                Engine.Deactivate(this);
            }
        }

        /// <summary>Adds a component of type T (a RectTransform is the transform already there).</summary>
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds a component of the type, after those it requires ([RequireComponent]) when they are
        /// missing; on an active object it gets Awake and OnEnable at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                return transform;
            }

            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.requiredType) == null)
                {
                    AddComponent(require.requiredType);
                }
            }

            Component component = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            if (activeInHierarchy)
            {
                Engine.Wake(component);
            }

            return component;
        }

        internal void AttachComponent(Component component)
        {
            component.gameObject = this;
            Components.Add(component);
        }

        /// <summary>The first component assignable to T, or null.</summary>
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        /// <summary>The first component assignable to the type, or null.</summary>
        public Component GetComponent(Type type)
        {
            foreach (Component component in Components)
            {
                if (!component.IsDestroyed && type.IsInstanceOfType(component))
                {
                    return component;
                }
            }

            return null;
        }

        /// <summary>The first T on this object or a child, depth first (inactive ones only when asked).</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default;
        }

        /// <summary>Every T on this object and its children, depth first (inactive ones only when asked).</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject gameObject, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !gameObject.activeInHierarchy)
            {
                return;
            }

            foreach (Component component in gameObject.Components)
            {
                if (!component.IsDestroyed && component is T t)
                {
                    found.Add(t);
                }
            }

            foreach (Transform child in gameObject.transform.Children)
            {
                Collect(child.gameObject, includeInactive, found);
            }
        }

        /// <summary>
        /// Finds an active object by path ("Canvas/Menu/Button"): the first part is a root, each
        /// next part a child of that name, trying every child of that name in turn.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject root in Engine.Roots)
            {
                if (root.name == parts[0] && root.activeInHierarchy)
                {
                    Transform found = Transform.FindPath(root.transform, parts, 1, true);
                    if (found != null)
                    {
                        return found.gameObject;
                    }
                }
            }

            return null;
        }
    }
}
