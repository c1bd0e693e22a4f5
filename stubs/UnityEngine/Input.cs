// Stands in for Unity's UnityEngine.Input: the keys and buttons down in this frame, which the
// host presses through Engine.PressKeys, and the pointer's position.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>What the player presses.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>The pointer's position on the screen.</summary>
        public static Vector3 mousePosition { get; internal set; }

        /// <summary>True in the frame the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>True while the key is held.</summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);

        /// <summary>True in the frame the mouse button (0 left, 1 right, 2 middle) was pressed.</summary>
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        internal static void Press(KeyCode[] keys)
        {
            pressed.UnionWith(keys);
        }

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        internal static void Clear()
        {
            pressed.Clear();
            down.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
