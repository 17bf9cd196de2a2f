// Stand-in for the Unity engine's Input: no device. Keys and swipes come from the host's
// commands (key, swipe) and last one frame; a swipe is a mouse/touch drag over two frames.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), held = new HashSet<KeyCode>(), queued = new HashSet<KeyCode>();
        static readonly Queue<Vector2?> pointer = new Queue<Vector2?>();
        static bool mouseHeld, mouseDown, mouseUp;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration => Vector3.zero;
        public static bool anyKey => held.Count > 0 || mouseHeld;
        public static bool anyKeyDown => down.Count > 0 || mouseDown;
        public static bool multiTouchEnabled { get; set; }
        public static int touchCount => mouseHeld || mouseUp ? 1 : 0;
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[] { GetTouch(0) };
        public static Touch GetTouch(int index) => new Touch
        {
            fingerId = 0, position = mousePosition, deltaTime = Time.deltaTime,
            phase = mouseDown ? TouchPhase.Began : mouseUp ? TouchPhase.Ended : TouchPhase.Moved
        };
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Always false in this stub, so no key ever reports a release; Unity returns true in the
        /// frame the key goes up.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => false;
        /// <summary>
        /// Lookups of keys and buttons by name always give false here, whatever the name, where
        /// Unity reads the named key or Input Manager button.
        /// </summary>
        public static bool GetKey(string name) => false;
        public static bool GetKeyDown(string name) => false;
        public static bool GetButton(string name) => false;
        public static bool GetButtonDown(string name) => false;
        public static bool GetButtonUp(string name) => false;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        /// <summary>
        /// An axis that was never set gives 0 in this stub, unlike Unity, which throws for an axis
        /// not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static float GetAxisRaw(string name) => GetAxis(name);
        public static void ResetInputAxes() { held.Clear(); down.Clear(); }

        internal static void PressKey(KeyCode key) => queued.Add(key);
        internal static void Swipe(Vector2 direction)
        {
            var start = new Vector2(Screen.width / 2f, Screen.height / 2f);
            pointer.Enqueue(start);
            pointer.Enqueue(start + direction * (Screen.width / 3f));
            pointer.Enqueue(null);
        }
        internal static bool Busy => queued.Count > 0 || pointer.Count > 0;

        internal static void BeginFrame()
        {
            down.Clear(); held.Clear();
            foreach (KeyCode k in queued) { down.Add(k); held.Add(k); }
            queued.Clear();
            mouseDown = mouseUp = false;
            if (pointer.Count == 0) { mouseHeld = false; return; }
            Vector2? p = pointer.Dequeue();
            if (p == null) { mouseUp = mouseHeld; mouseHeld = false; return; }
            mouseDown = !mouseHeld;
            mouseHeld = true;
            mousePosition = p.Value;
        }
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Menu = 319
    }
}
