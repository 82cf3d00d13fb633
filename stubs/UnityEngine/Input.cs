// Stand-in for Unity's Input: the host feeds the pointer, keys, axes and touches; the frame loop ends each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // Unity's default sensitivity of the "Mouse X" / "Mouse Y" axes.
        const float MouseSensitivity = 0.1f;

        static Vector3 mouse;
        static readonly bool[] held = new bool[3];
        static readonly bool[] down = new bool[3];
        static readonly bool[] up = new bool[3];
        static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keysTapped = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector2 mouseDelta;
        static Touch[] touchList = new Touch[0];

        // --- Read by the game ---

        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && held[button]; }

        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && down[button]; }

        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && up[button]; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxis(string axisName)
        {
            if (axisName == "Mouse X") return mouseDelta.x * MouseSensitivity;
            if (axisName == "Mouse Y") return mouseDelta.y * MouseSensitivity;
            if (axes.TryGetValue(axisName, out float v)) return v;
            if (axisName == "Horizontal" || axisName == "Vertical") return 0f;
            throw new System.ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }

        public static int touchCount { get { return touchList.Length; } }

        public static Touch GetTouch(int index) { return touchList[index]; }

        // --- Fed by the host ---

        // Moves the pointer (left button) and holds or releases the button; a change raises this frame's down or up.
        public static void SetMouse(Vector3 position, bool buttonHeld)
        {
            mouseDelta += new Vector2(position.x - mouse.x, position.y - mouse.y);
            mouse = position;
            if (buttonHeld && !held[0]) down[0] = true;
            if (!buttonHeld && held[0]) up[0] = true;
            held[0] = buttonHeld;
        }

        // Holds or releases a key until told otherwise.
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld && keysHeld.Add(key)) keysDown.Add(key);
            if (!isHeld) keysHeld.Remove(key);
        }

        // Presses a key for this frame only.
        public static void PressKey(KeyCode key)
        {
            SetKey(key, true);
            keysTapped.Add(key);
        }

        // Sets a virtual axis ("Horizontal", "Vertical") to a value in -1..1; it stays until set again.
        public static void SetAxis(string axisName, float value) { axes[axisName] = Mathf.Clamp(value, -1f, 1f); }

        // Replaces the touches on the screen.
        public static void SetTouches(params Touch[] current) { touchList = current == null ? new Touch[0] : (Touch[])current.Clone(); }

        // --- Called by the frame loop at the end of each frame ---

        internal static void Reset()
        {
            for (int i = 0; i < 3; i++) held[i] = false;
            keysHeld.Clear();
            axes.Clear();
            touchList = new Touch[0];
            EndFrame();
        }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) { down[i] = false; up[i] = false; }
            keysDown.Clear();
            foreach (KeyCode k in keysTapped) keysHeld.Remove(k);
            keysTapped.Clear();
            mouseDelta = Vector2.zero;
            var next = new List<Touch>();
            foreach (Touch t in touchList)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch s = t;
                s.phase = TouchPhase.Stationary;
                s.deltaPosition = Vector2.zero;
                next.Add(s);
            }
            touchList = next.ToArray();
        }
    }
}
