// Stand-in for the Unity engine: keys, axes, buttons and the cursor, which the host sets. A key or
// button counts as down only in the frame in which it went down.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> downKeys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> pressedKeys = new HashSet<KeyCode>();
        private static readonly HashSet<string> downButtons = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }

        public static float GetAxis(string axisName)
        {
            // An axis never set reads 0 here, while Unity throws for an axis its input settings do
            // not define.
            return axes.TryGetValue(axisName, out float value) ? value : 0f;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return downButtons.Contains(buttonName);
        }

        public static bool GetKey(KeyCode key)
        {
            return heldKeys.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return downKeys.Contains(key);
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (!held)
            {
                heldKeys.Remove(key);
            }
            else if (heldKeys.Add(key))
            {
                downKeys.Add(key);
            }
        }

        // Down for the next frame only.
        public static void PressKey(KeyCode key)
        {
            SetKey(key, true);
            pressedKeys.Add(key);
        }

        public static void PressButton(string buttonName)
        {
            downButtons.Add(buttonName);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            downKeys.Clear();
            downButtons.Clear();
            heldKeys.ExceptWith(pressedKeys);
            pressedKeys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            heldKeys.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }
}
