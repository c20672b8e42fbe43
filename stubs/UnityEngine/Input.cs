// Stand-in for the Unity engine: Input, set by the host (Host.MouseDown/MouseUp/KeyDown); KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool pendingDown, pendingUp, held, down, up, heldNow;
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            down = pendingDown; up = pendingUp; heldNow = held || down;
            pendingDown = pendingUp = false;
            keys.Clear(); keys.UnionWith(pendingKeys); pendingKeys.Clear();
        }
        internal static void EndFrame() { down = up = false; heldNow = held; keys.Clear(); }
        internal static void Reset() { mousePosition = Vector3.zero; pendingDown = pendingUp = held = down = up = heldNow = false; pendingKeys.Clear(); keys.Clear(); }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && heldNow;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool anyKeyDown => keys.Count > 0 || down;
        public static int touchCount => 0;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
    }
}
