// Stands in for Unity's UnityEngine.Behaviour and UnityEngine.MonoBehaviour: components that can
// be enabled and disabled, and the game's scripts, which get the engine's messages.
namespace UnityEngine
{
    /// <summary>A component that can be enabled and disabled.</summary>
    public class Behaviour : Component
    {
        private bool isEnabled = true;

        /// <summary>Enables or disables it; on an active object that sends OnEnable or OnDisable.</summary>
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value)
                {
                    return;
                }

                isEnabled = value;
                if (IsDestroyed || gameObject == null || !gameObject.activeInHierarchy)
                {
                    return;
                }

                if (value)
                {
                    Engine.Wake(this);
                }
                else
                {
                    Engine.SendDisable(this);
                }
            }
        }

        /// <summary>True when enabled and its object is active in the hierarchy.</summary>
        public bool isActiveAndEnabled => isEnabled && !IsDestroyed && gameObject.activeInHierarchy;
    }

    /// <summary>The base of the game's scripts: the engine sends them Awake, OnEnable, Start, FixedUpdate, Update, OnDisable and OnDestroy.</summary>
    public class MonoBehaviour : Behaviour
    {
    }
}
