// Stand-in for the Unity engine: Input, set by the host (Host.MouseDown/MouseUp/KeyDown); KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool pendingDown, pendingUp, down, up;
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        // What the host did since the last frame holds for this frame only.
        internal static void BeginFrame()
        {
            down = pendingDown; up = pendingUp; pendingDown = pendingUp = false;
            keys.Clear(); keys.UnionWith(pendingKeys); pendingKeys.Clear();
        }
        internal static void Reset() { mousePosition = Vector3.zero; pendingDown = pendingUp = down = up = false; pendingKeys.Clear(); keys.Clear(); }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public enum KeyCode { Escape = 27 }
}
