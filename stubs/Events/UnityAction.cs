// Stands in for Unity's UnityEngine.Events.UnityAction delegates (the listeners of a UnityEvent).
namespace UnityEngine.Events
{
    /// <summary>A listener without an argument.</summary>
    public delegate void UnityAction();

    /// <summary>A listener with one argument.</summary>
    public delegate void UnityAction<T0>(T0 arg0);
}
