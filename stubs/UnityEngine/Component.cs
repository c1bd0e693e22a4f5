// Stands in for Unity's UnityEngine.Component: a part attached to a GameObject.
namespace UnityEngine
{
    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        /// <summary>The object this component is on.</summary>
        public GameObject gameObject { get; internal set; }

        /// <summary>The transform of its object.</summary>
        public Transform transform => gameObject.transform;

        /// <summary>The name of its object.</summary>
        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        /// <summary>True once Awake was sent (or would have been, for the engine's own parts).</summary>
        internal bool Awoken;

        /// <summary>True once Start was sent.</summary>
        internal bool Started;

        /// <summary>True between an OnEnable and the OnDisable that follows it.</summary>
        internal bool EnableSent;

        /// <summary>The first component of its object assignable to T, or null.</summary>
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The first component of its object assignable to the type, or null.</summary>
        public Component GetComponent(System.Type type) => gameObject.GetComponent(type);

        /// <summary>The first T on its object or an active child.</summary>
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);

        /// <summary>Every T on its object and its children.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }
}
