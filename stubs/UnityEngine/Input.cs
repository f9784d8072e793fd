// Stands in for the Unity engine: the input devices, fed by the host (keys, mouse, touches, tilt).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Return,
        Escape,
        Pause,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        internal static readonly HashSet<string> Held = new HashSet<string>();
        internal static readonly HashSet<string> Down = new HashSet<string>();
        internal static readonly HashSet<string> Up = new HashSet<string>();
        internal static readonly List<Touch> Touches = new List<Touch>();

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }

        public static int touchCount
        {
            get { return Touches.Count; }
        }

        public static Touch[] touches
        {
            get { return Touches.ToArray(); }
        }

        public static bool GetKey(string name)
        {
            return Held.Contains(name);
        }

        public static bool GetKey(KeyCode key)
        {
            return GetKey(key.ToString());
        }

        public static bool GetKeyDown(string name)
        {
            return Down.Contains(name);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetKeyDown(key.ToString());
        }

        /// <summary>Fire1 is the left control key.</summary>
        public static bool GetButton(string buttonName)
        {
            // Any other button name gives false here, where Unity throws for a button that is not
            // set up.
            return buttonName == "Fire1" && GetKey("LeftControl");
        }

        /// <summary>Horizontal: the left and right arrows; Vertical: the down and up arrows.</summary>
        public static float GetAxis(string axisName)
        {
            bool horizontal = axisName == "Horizontal";
            // The value jumps straight to -1, 0 or 1, unlike Unity's smoothed keyboard axis. Any
            // name other than Horizontal reads the vertical arrows instead of throwing.
            return (GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1f : 0f) - (GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1f : 0f);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown("mouse " + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return Up.Contains("mouse " + button);
        }

        internal static void EndFrame()
        {
            Down.Clear();
            Up.Clear();
            Touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < Touches.Count; i++)
            {
                Touches[i] = new Touch { fingerId = Touches[i].fingerId, phase = TouchPhase.Stationary, position = Touches[i].position };
            }
        }

        internal static void Reset()
        {
            Held.Clear();
            Down.Clear();
            Up.Clear();
            Touches.Clear();
            mousePosition = new Vector3(0f, 0f, 0f);
            acceleration = new Vector3(0f, 0f, -1f);
        }
    }
}
