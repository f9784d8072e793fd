// Stands in for the Unity engine's player: it holds the one scene, loads it through the host's builder,
// runs its frames (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI) and takes the host's input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace UnityEngine.Scripting
{
    public static class PlayerLoop
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static string PendingLevel;

        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static Action builder;
        private static bool loading;

        public static bool Running { get; internal set; }

        /// <summary>Starts the program: fresh engine state, the saved PlayerPrefs, and the scene built by the host.</summary>
        public static void Start(string sceneName, Action build)
        {
            builder = build;
            Running = true;
            Time.timeScale = 1f;
            Time.realtimeSinceStartup = 0f;
            Input.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
            AudioListener.volume = 1f;
            GUI.FocusControl(string.Empty);
            PlayerPrefs.Load();
            Load(sceneName);
        }

        /// <summary>Runs the frames of that many seconds.</summary>
        public static void Run(float seconds)
        {
            for (int frame = Mathf.RoundToInt(seconds / FrameTime); frame > 0 && Running; frame--)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            if (!Running)
            {
                return;
            }
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.realtimeSinceStartup += FrameTime;
            // FixedUpdate runs once per frame here, and not at all while paused. Unity runs it at
            // its own fixed step, which can be zero or more times a frame.
            if (Time.timeScale > 0f)
            {
                Each("FixedUpdate");
            }
            Each("Update");
            GUI.Drawn.Clear();
            // Every behaviour gets exactly one Layout and one Repaint call per frame. Unity
            // instead calls OnGUI once for each event, mouse and key events included.
            Event.current = new Event { type = EventType.Layout };
            Each("OnGUI");
            Event.current.type = EventType.Repaint;
            Each("OnGUI");
            Event.current = null;
            GUI.Click = null;
            GUI.Used = false;
            Input.EndFrame();
            if (PendingLevel != null)
            {
                string level = PendingLevel;
                PendingLevel = null;
                Load(level);
            }
        }

        /// <summary>Presses (down) or releases a key by its KeyCode name or Unity key name ("joystick button 1", "mouse 0").</summary>
        public static void Key(string name, bool down)
        {
            if (down ? Input.Held.Add(name) : Input.Held.Remove(name))
            {
                (down ? Input.Down : Input.Up).Add(name);
            }
        }

        public static void Mouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0f);
        }

        public static void Touch(int fingerId, TouchPhase phase, float x, float y)
        {
            Input.Touches.RemoveAll(t => t.fingerId == fingerId);
            Input.Touches.Add(new Touch { fingerId = fingerId, phase = phase, position = new Vector2(x, y) });
            // as the engine does on a phone, a touch is also the mouse for the GUI
            Mouse(x, y);
            if (phase == TouchPhase.Began || phase == TouchPhase.Ended || phase == TouchPhase.Canceled)
            {
                Key("mouse 0", phase == TouchPhase.Began);
            }
        }

        public static void Acceleration(Vector3 acceleration)
        {
            Input.acceleration = acceleration;
        }

        public static void Platform(RuntimePlatform platform)
        {
            Application.platform = platform;
        }

        /// <summary>Clicks, in the next frame, the GUI button with this text (or texture name).</summary>
        public static void Click(string text)
        {
            GUI.Click = text;
        }

        /// <summary>The GUI controls drawn in the last frame, back to front.</summary>
        public static List<DrawnControl> Controls()
        {
            return GUI.Drawn.OrderByDescending(c => c.Depth).ToList();
        }

        /// <summary>The screen of the last frame: controls, GUI texts with their material, textures, cameras, render settings and sound.</summary>
        public static string Describe()
        {
            StringBuilder screen = new StringBuilder();
            foreach (DrawnControl control in Controls())
            {
                screen.AppendLine(control.ToString());
            }
            foreach (GameObject gameObject in Objects.Where(o => o.activeInHierarchy))
            {
                foreach (Component component in gameObject.components)
                {
                    GUIText text = component as GUIText;
                    GUITexture texture = component as GUITexture;
                    if (text != null && text.enabled)
                    {
                        screen.AppendLine("text " + text.name + ": " + text.text + (text.material == null ? string.Empty : " (" + text.material.name + ")"));
                    }
                    if (texture != null && texture.enabled)
                    {
                        screen.AppendLine(string.Format("texture {0} alpha {1:0.00} inset {2}", texture.name, texture.color.a, texture.pixelInset));
                    }
                    Camera camera = component as Camera;
                    if (camera != null && camera.enabled)
                    {
                        screen.AppendLine(string.Format("camera {0} at {1} angles {2}", camera.name, camera.pixelRect, camera.transform.eulerAngles));
                    }
                    AudioSource source = component as AudioSource;
                    if (source != null && source.isPlaying)
                    {
                        screen.AppendLine(string.Format("sound {0}: {1}{2} volume {3:0.00}", source.name, source.clip.name, source.loop ? " loop" : string.Empty, source.volume));
                    }
                }
            }
            screen.AppendLine(string.Format("listener volume {0:0.00}", AudioListener.volume));
            screen.AppendLine(string.Format("render ambient {0} fog {1} density {2:0.0000} skybox {3}", RenderSettings.ambientLight, RenderSettings.fogColor, RenderSettings.fogDensity, RenderSettings.skybox == null ? "none" : RenderSettings.skybox.name));
            return screen.ToString();
        }

        internal static void Wake()
        {
            if (loading)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in Behaviours.ToArray())
            {
                if (!behaviour.awake && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awake = true;
                    Call(behaviour, "Awake");
                    if (behaviour.enabled)
                    {
                        Call(behaviour, "OnEnable");
                    }
                }
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            // as in Unity, a behaviour enabled again comes last: its OnGUI draws on top
            Behaviours.Remove(behaviour);
            Behaviours.Add(behaviour);
            if (behaviour.awake && behaviour.gameObject.activeInHierarchy)
            {
                Call(behaviour, "OnEnable");
            }
        }

        private static void Load(string sceneName)
        {
            Objects.Clear();
            Behaviours.Clear();
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
            RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
            RenderSettings.fogDensity = 0f;
            RenderSettings.skybox = null;
            Application.loadedLevelName = sceneName;
            loading = true;
            builder();
            loading = false;
            Wake();
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        // Calls the method on the behaviours live when the pass begins, in their order, skipping those switched off meanwhile.
        // Before each pass, Start runs once on the behaviours that have not started yet.
        private static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Behaviours.Where(b => !b.started && b.awake).ToArray())
            {
                if (Live(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours.Where(b => b.started && Live(b)).ToArray())
            {
                if (Live(behaviour))
                {
                    GUI.enabled = true;
                    GUI.depth = 0;
                    Call(behaviour, method);
                }
            }
        }

        // Finds the method by name on the class or its bases, public or not, as Unity does.
        private static void Call(MonoBehaviour behaviour, string method)
        {
            string key = behaviour.GetType().FullName + "." + method;
            MethodInfo info;
            if (!methods.TryGetValue(key, out info))
            {
                for (Type type = behaviour.GetType(); info == null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[key] = info;
            }
            if (info != null)
            {
                try
                {
                    // An exception from a callback leaves this method and stops the rest of the
                    // frame. Unity instead logs it and goes on with the other behaviours.
                    info.Invoke(behaviour, null);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }
    }

    /// <summary>A GUI control drawn in a frame, as the host sees it.</summary>
    public class DrawnControl
    {
        public string Kind;
        public string Text;
        public string Name;
        public float? Value;
        public bool Disabled;
        public int Depth;
        public Rect? Position;

        public bool Focused
        {
            get { return Name != null && Name == GUI.GetNameOfFocusedControl(); }
        }

        public override string ToString()
        {
            return Kind + " \"" + Text + "\""
                + (Name == null ? string.Empty : " #" + Name)
                + (Value.HasValue ? string.Format(" = {0:0.00}", Value) : string.Empty)
                + (Disabled ? " disabled" : string.Empty)
                + (Focused ? " focused" : string.Empty)
                + (Position.HasValue ? " at " + Position : string.Empty);
        }
    }
}
