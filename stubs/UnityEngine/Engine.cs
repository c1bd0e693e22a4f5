// The stand-in's own host API (Unity has none such): it runs the frames that Unity's player loop
// would, sends the messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy),
// does the deferred destroys, presses keys, fills serialized fields and resets the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Drives the stand-in engine: frames, input, serialized fields and reset.</summary>
    public static partial class Engine
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly List<Exception> exceptions = new List<Exception>();
        private static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();

        /// <summary>The exceptions logged since the last Reset, in order.</summary>
        public static IReadOnlyList<Exception> Exceptions => exceptions;

        /// <summary>The live root objects, in creation order (a copy, safe to change the scene while walking it).</summary>
        internal static IEnumerable<GameObject> Roots => roots.ToArray();

        /// <summary>Called by Reset, for the other half of the stand-in.</summary>
        static partial void OnReset();

        #region Frames
        /// <summary>
        /// Runs one frame of 0.02 s: the Starts that are due, FixedUpdate, Update, the frame's
        /// destroys; then the keys pressed for it are released, and a quit asked for shuts down.
        /// </summary>
        public static void Frame()
        {
            Input.BeginFrame();

            List<MonoBehaviour> scripts = new List<MonoBehaviour>();
            foreach (GameObject root in Roots)
            {
                CollectScripts(root, scripts);
            }

            foreach (MonoBehaviour script in scripts)
            {
                if (IsRunning(script))
                {
                    EnsureStarted(script);
                }
            }

            RunMessage(scripts, "FixedUpdate");
            RunMessage(scripts, "Update");

            DestroyPending();
            ForgetHidden();
            Input.EndFrame();
            Time.Advance();

            if (Application.QuitRequested)
            {
                Application.QuitRequested = false;
                EndAll();
                Application.isPlaying = false;
            }
        }

        /// <summary>Runs frames for that many seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.fixedDeltaTime - 0.0001);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>Holds those keys down during the next frame.</summary>
        public static void PressKeys(params KeyCode[] keys)
        {
            Input.Press(keys);
        }

        private static void RunMessage(List<MonoBehaviour> scripts, string message)
        {
            foreach (MonoBehaviour script in scripts)
            {
                if (IsRunning(script))
                {
                    EnsureStarted(script);
                    Send(script, message);
                }
            }
        }

        private static bool IsRunning(Component component) => !component.IsDestroyed && component.EnableSent;

        private static void EnsureStarted(Component component)
        {
            if (!component.Started)
            {
                component.Started = true;
                Send(component, "Start");
            }
        }

        private static void CollectScripts(GameObject gameObject, List<MonoBehaviour> scripts)
        {
            foreach (Component component in gameObject.Components)
            {
                if (component is MonoBehaviour script)
                {
                    scripts.Add(script);
                }
            }

            foreach (Transform child in gameObject.transform.Children)
            {
                CollectScripts(child.gameObject, scripts);
            }
        }
        #endregion

        #region Messages
        /// <summary>Runs the action; an exception it throws is logged, as Unity logs one thrown in a message.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                Debug.LogException(e.InnerException);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>Sends a message to a script: the first method of that name on its type or a base type.</summary>
        private static void Send(Component component, string message)
        {
            if (!(component is MonoBehaviour))
            {
                return;
            }

            MethodInfo method = FindMessage(component.GetType(), message);
            if (method != null)
            {
                Guard(() => method.Invoke(component, null));
            }
        }

        private static MethodInfo FindMessage(System.Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo method))
            {
                return method;
            }

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(message, flags, null, System.Type.EmptyTypes, null);
                if (method != null)
                {
                    break;
                }
            }

            messages[(type, message)] = method;
            return method;
        }

        /// <summary>Awake once, then OnEnable when enabled, for a component on an object active in the hierarchy.</summary>
        internal static void Wake(Component component)
        {
            if (!component.Awoken)
            {
                component.Awoken = true;
                Send(component, "Awake");
            }

            if (component is Behaviour behaviour && behaviour.enabled && !component.EnableSent
                && !component.IsDestroyed && component.gameObject.activeInHierarchy)
            {
                component.EnableSent = true;
                Send(component, "OnEnable");
            }
        }

        /// <summary>OnDisable, once, after an OnEnable.</summary>
        internal static void SendDisable(Component component)
        {
            if (component.EnableSent)
            {
                component.EnableSent = false;
                Send(component, "OnDisable");
            }
        }

        /// <summary>An object became active in the hierarchy: its components, then its children's, wake.</summary>
        internal static void Activate(GameObject gameObject)
        {
            foreach (Component component in gameObject.Components.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                {
                    return;
                }

                if (!component.IsDestroyed)
                {
                    Wake(component);
                }
            }

            foreach (Transform child in gameObject.transform.Children.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                {
                    return;
                }

                if (child.gameObject.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        /// <summary>An object stopped being active in the hierarchy: what was enabled gets OnDisable.</summary>
        internal static void Deactivate(GameObject gameObject)
        {
            foreach (Component component in gameObject.Components.ToArray())
            {
                SendDisable(component);
            }

            foreach (Transform child in gameObject.transform.Children.ToArray())
            {
                Deactivate(child.gameObject);
            }
        }
        #endregion

        #region Objects
        internal static void Register(GameObject gameObject)
        {
            roots.Add(gameObject);
        }

        /// <summary>Keeps the list of roots when an object's parent changes.</summary>
        internal static void Reroot(GameObject gameObject, bool isRoot)
        {
            roots.Remove(gameObject);
            if (isRoot)
            {
                roots.Add(gameObject);
            }
        }

        internal static int RootIndex(GameObject gameObject) => roots.IndexOf(gameObject);

        internal static void QueueDestroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        private static void DestroyPending()
        {
            while (pendingDestroys.Count > 0)
            {
                Object[] batch = pendingDestroys.ToArray();
                pendingDestroys.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        /// <summary>Destroys at once: OnDisable where enabled, then OnDestroy where awoken, then it is gone.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.IsDestroyed)
            {
                return;
            }

            obj.DestroyPending = true;
            switch (obj)
            {
                case GameObject gameObject:
                    Deactivate(gameObject);
                    SendDestroy(gameObject);
                    Transform parent = gameObject.transform.parent;
                    if (parent is null)
                    {
                        roots.Remove(gameObject);
                    }
                    else
                    {
                        parent.Children.Remove(gameObject.transform);
                    }

                    MarkDestroyed(gameObject);
                    break;

                case Transform _:
                    obj.DestroyPending = false;
                    Debug.LogError("A transform cannot be destroyed; destroy its GameObject.");
                    break;

                case Component component:
                    SendDisable(component);
                    if (component.Awoken)
                    {
                        Send(component, "OnDestroy");
                    }

                    component.gameObject.Components.Remove(component);
                    component.IsDestroyed = true;
                    break;

                default:
                    obj.IsDestroyed = true;
                    break;
            }
        }

        private static void SendDestroy(GameObject gameObject)
        {
            foreach (Component component in gameObject.Components.ToArray())
            {
                if (component.Awoken && !component.IsDestroyed)
                {
                    Send(component, "OnDestroy");
                }
            }

            foreach (Transform child in gameObject.transform.Children.ToArray())
            {
                SendDestroy(child.gameObject);
            }
        }

        private static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.IsDestroyed = true;
            foreach (Component component in gameObject.Components)
            {
                component.IsDestroyed = true;
            }

            foreach (Transform child in gameObject.transform.Children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        /// <summary>Ends every object at once: OnDisable for all, then OnDestroy for all.</summary>
        private static void EndAll()
        {
            // Handlers may make new objects (a tween runner, say): those are ended in the next pass.
            for (int pass = 0; pass < 10 && roots.Count > 0; pass++)
            {
                GameObject[] ending = roots.ToArray();
                foreach (GameObject root in ending)
                {
                    Deactivate(root);
                }

                foreach (GameObject root in ending)
                {
                    SendDestroy(root);
                }

                foreach (GameObject root in ending)
                {
                    roots.Remove(root);
                    MarkDestroyed(root);
                }
            }

            roots.Clear();
            pendingDestroys.Clear();
        }
        #endregion

        #region Host
        /// <summary>
        /// Sets a serialized field (public, or marked [SerializeField] or [SerializeReference]) of
        /// the target or its base types, as the engine does when it loads a scene or an asset.
        /// </summary>
        public static void SetSerialized(object target, string field, object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo info = t.GetField(field, flags);
                if (info == null)
                {
                    continue;
                }

                if (!info.IsPublic && !info.IsDefined(typeof(SerializeField)) && !info.IsDefined(typeof(SerializeReference)))
                {
                    throw new ArgumentException($"{t.Name}.{field} is not a serialized field.");
                }

                info.SetValue(target, value);
                return;
            }

            throw new ArgumentException($"{target.GetType().Name} has no field {field}.");
        }

        /// <summary>
        /// Ends every object at once (OnDisable, OnDestroy) and clears time, input, the pending
        /// destroys, a quit asked for and the logged exceptions, so that a fresh scene can be loaded.
        /// </summary>
        public static void Reset()
        {
            EndAll();
            Time.Clear();
            Input.Clear();
            Application.QuitRequested = false;
            Application.isPlaying = true;
            OnReset();
            exceptions.Clear();
        }

        internal static void RecordException(Exception exception)
        {
            exceptions.Add(exception);
        }
        #endregion
    }
}
