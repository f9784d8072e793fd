// Stands in for the Unity engine: immediate-mode GUI without a layout engine. Each control drawn in the
// Repaint pass is recorded for the host; a button answers the host's click on its text, or a mouse click in its rect.
using System.Collections.Generic;
using UnityEngine.Scripting;

namespace UnityEngine
{
    public enum EventType
    {
        Layout,
        Repaint
    }

    public class Event
    {
        public EventType type;

        public static Event current;
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleAndCrop,
        ScaleToFit
    }

    public class GUILayoutOption
    {
    }

    public class GUIStyle
    {
        public string name;

        public static implicit operator GUIStyle(string str)
        {
            return GUI.skin.GetStyle(str);
        }
    }

    public class GUISkin
    {
        public GUIStyle[] customStyles = new GUIStyle[0];

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle style = System.Array.Find(customStyles, s => s.name == styleName);
            if (style == null)
            {
                Debug.Log("Unable to find style '" + styleName + "' in skin");
            }
            return style;
        }
    }

    public static class GUI
    {
        internal static readonly List<DrawnControl> Drawn = new List<DrawnControl>();
        internal static string Click;
        internal static bool Used;

        private static string nextName;
        private static string focused = string.Empty;

        public static GUISkin skin;
        public static bool enabled = true;
        public static int depth;

        public static void SetNextControlName(string name)
        {
            nextName = name;
        }

        public static void FocusControl(string name)
        {
            focused = name;
        }

        public static string GetNameOfFocusedControl()
        {
            return focused;
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Draw("button", text, null, position);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            return Draw("button", NameOf(image), null, position);
        }

        public static void Box(Rect position, string text)
        {
            Draw("box", text, null, position);
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Draw("box", text, null, position);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Draw("label", text, null, position);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Draw("texture", NameOf(image), null, position);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            Draw("texture", NameOf(image), null, position);
        }

        internal static string NameOf(Texture image)
        {
            return image == null ? string.Empty : image.name;
        }

        internal static bool Draw(string kind, string text, float? value, Rect? position)
        {
            string name = nextName;
            nextName = null;
            if (Event.current.type != EventType.Repaint)
            {
                return false;
            }
            Drawn.Add(new DrawnControl { Kind = kind, Text = text, Name = name, Value = value, Disabled = !enabled, Depth = depth, Position = position });
            Vector2 mouse = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
            // Unlike Unity, where a button reports its click on release of the mouse, this stub
            // reports it on the press of mouse 0 in the Repaint pass. The host's click by text
            // also counts, and only the first button hit in a frame answers.
            bool hit = kind == "button" && enabled && !Used
                && (text == Click || (position.HasValue && Input.GetMouseButtonDown(0) && position.Value.Contains(mouse)));
            Used = Used || hit;
            return hit;
        }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Layout buttons get no position here, so unlike in Unity a mouse click never reaches
        /// them; only the host's click by text does.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return GUI.Draw("button", text, null, null);
        }

        public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options)
        {
            return GUI.Draw("button", GUI.NameOf(image), null, null);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.Draw("label", text, null, null);
        }

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Draw("label", text, null, null);
        }

        public static void Box(string text, params GUILayoutOption[] options)
        {
            GUI.Draw("box", text, null, null);
        }

        public static void Box(Texture image, params GUILayoutOption[] options)
        {
            GUI.Draw("box", GUI.NameOf(image), null, null);
        }

        public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Draw("box", GUI.NameOf(image), null, null);
        }

        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
        {
            // Unlike Unity, where dragging moves the slider, this stub only returns the value it
            // was given, clamped to the range.
            value = Mathf.Clamp(value, leftValue, rightValue);
            GUI.Draw("slider", string.Empty, value, null);
            return value;
        }

        public static GUILayoutOption Width(float width)
        {
            // The size is ignored here, unlike Unity, whose option carries it.
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        // No layout engine: the groups and spaces place nothing.
        public static void Space(float pixels)
        {
        }

        public static void FlexibleSpace()
        {
        }

        public static void BeginHorizontal()
        {
        }

        public static void EndHorizontal()
        {
        }

        public static void BeginVertical()
        {
        }

        public static void EndVertical()
        {
        }

        public static void BeginArea(Rect screenRect)
        {
        }

        public static void BeginArea(Rect screenRect, string text, GUIStyle style)
        {
        }

        public static void EndArea()
        {
        }
    }

    public class GUIText : Behaviour
    {
        public string text = string.Empty;
        public Material material;
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }
}
