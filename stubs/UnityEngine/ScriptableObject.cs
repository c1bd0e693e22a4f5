// Stands in for Unity's UnityEngine.ScriptableObject: a data asset of the game's own type.
using System;

namespace UnityEngine
{
    /// <summary>A data asset.</summary>
    public class ScriptableObject : Object
    {
        /// <summary>A new asset of type T.</summary>
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
    }
}
