// Stands in for Unity's UnityEngine.Object: the base of everything the engine owns (objects,
// components, assets), with Unity's destroyed-equals-null comparison, Instantiate and Destroy.
using System;

namespace UnityEngine
{
    /// <summary>The base of engine objects. A destroyed one compares equal to null.</summary>
    public class Object
    {
        private static int nextInstanceId = 1;

        private readonly int instanceId;

        /// <summary>True once the object has been destroyed.</summary>
        internal bool IsDestroyed;

        /// <summary>Set when Destroy was called and the frame's end has not come yet.</summary>
        internal bool DestroyPending;

        private string objectName = string.Empty;

        /// <summary>Makes an object with a new instance ID.</summary>
        public Object()
        {
            instanceId = nextInstanceId++;
        }

        /// <summary>The object's name; a component's is its GameObject's.</summary>
        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        /// <summary>A number unique to this object.</summary>
        public int GetInstanceID() => instanceId;

        /// <summary>The name and type, as Unity prints an object.</summary>
        public override string ToString() => $"{name} ({GetType().FullName})";

        /// <summary>True when the object exists and is not destroyed.</summary>
        public static implicit operator bool(Object obj) => !IsNull(obj);

        /// <summary>Compares two objects, a destroyed one being equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }

            return ReferenceEquals(a, b);
        }

        /// <summary>The opposite of ==.</summary>
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>Equal to the same object, or to null when destroyed.</summary>
        public override bool Equals(object other)
        {
            if (other == null)
            {
                return IsDestroyed;
            }

            return other is Object o && this == o;
        }

        /// <summary>The instance ID.</summary>
        public override int GetHashCode() => instanceId;

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.IsDestroyed;

        /// <summary>Copies an object: a GameObject with its whole hierarchy, or a component with its GameObject.</summary>
        public static Object Instantiate(Object original) => Cloner.Clone(original, null);

        /// <summary>Copies an object and puts the copy under a parent, keeping its local values.</summary>
        public static Object Instantiate(Object original, Transform parent) => Cloner.Clone(original, parent);

        /// <summary>Copies an object of a known type.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null);

        /// <summary>Copies an object of a known type and puts the copy under a parent.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent);

        /// <summary>Destroys the object at the end of the frame: a GameObject with its children, a component alone.</summary>
        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || obj.DestroyPending)
            {
                return;
            }

            obj.DestroyPending = true;
            Engine.QueueDestroy(obj);
        }

        /// <summary>Destroys the object at once.</summary>
        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }

            Engine.DestroyNow(obj);
        }

        /// <summary>Keeps the object across scene loads; there is one scene here, so it changes nothing.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
