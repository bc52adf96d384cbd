// Stand-in for UnityEngine.Input: the host's key presses and taps, one frame each.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// Unity counts the fingers on the screen; this stub never has any.
        /// </summary>
        public static int touchCount => 0;
        public static bool multiTouchEnabled { get; set; }
        public static bool anyKeyDown => Engine.keysThisFrame.Count > 0;
        public static Touch GetTouch(int index) { return default(Touch); }
        public static bool GetKeyDown(KeyCode key) { return Engine.keysThisFrame.Contains(key); }
        /// <summary>
        /// Unlike Unity, press, hold and release all read the same one-frame key set.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) { return Engine.keysThisFrame.Contains(key); }
        public static bool GetKey(KeyCode key) { return Engine.keysThisFrame.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseUpThisFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.mouseUpThisFrame; }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseUpThisFrame; }
        public static float GetAxis(string axis) { return 0f; }
    }
}
