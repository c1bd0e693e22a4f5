// Stands in for Unity's UnityEngine.Events.UnityEvent: a list of listeners called in the order added;
// a listener that throws is logged and the others still run, as for the UI events Unity raises.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>An event without an argument, as the UI controls and the game's components raise.</summary>
    [Serializable]
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        /// <summary>Adds a listener; it runs after those added before it.</summary>
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        /// <summary>Removes one registration of the listener.</summary>
        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        /// <summary>Removes every listener.</summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>Calls the listeners registered when it is raised, in order; one that throws is logged.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                Engine.Guard(() => call());
            }
        }
    }

    /// <summary>An event with one argument, such as a control's new value.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        /// <summary>Adds a listener; it runs after those added before it.</summary>
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        /// <summary>Removes one registration of the listener.</summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            listeners.Remove(call);
        }

        /// <summary>Removes every listener.</summary>
        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        /// <summary>Calls the listeners registered when it is raised, in order, with the argument; one that throws is logged.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                Engine.Guard(() => call(arg0));
            }
        }
    }
}
