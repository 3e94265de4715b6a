// Stand-in for the Unity engine: time, input set by the host, the camera's plain projection,
// rendering, audio and gizmos that record what they were asked to do, the log, and yield
// instructions. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime {get; internal set;}
    }

    public enum KeyCode { Space }

    /// <summary>
    /// The host sets the axes, keys, mouse buttons and mouse position.
    /// </summary>
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> lastFrame = new HashSet<KeyCode>();
        public static HashSet<int> mouseButtons = new HashSet<int>();
        public static Vector3 mousePosition;

        public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastFrame.Contains(key);
        public static bool GetMouseButton(int button) => mouseButtons.Contains(button);
    }

    /// <summary>
    /// A pinhole camera looking along its forward axis onto a 1920 x 1080 screen with a 60 degree
    /// vertical field of view.
    /// </summary>
    public class Camera : Behaviour
    {
        const float width = 1920, height = 1080;
        static readonly float focal = height / 2 / MathF.Tan(MathF.PI / 6);

        public static Camera main => Host.All<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position, transform.rotation * new Vector3((position.x - width / 2) / focal, (position.y - height / 2) / focal, 1));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return(new Vector3(width / 2 + focal * local.x / local.z, height / 2 + focal * local.y / local.z, local.z));
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        Material instance;

        /// <summary>
        /// This renderer's own material, made on first use.
        /// </summary>
        public Material material => instance ??= new Material();
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Each Play, as "clip on object".
        /// </summary>
        public static List<string> played = new List<string>();
        public AudioClip clip;
        bool playing;

        public bool isPlaying => playing && clip != null;

        public void Play()
        {
            playing = true;
            played.Add(clip?.name + " on " + name);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color;
        public static List<string> drawn = new List<string>();

        public static void DrawWireSphere(Vector3 center, float radius) => drawn.Add($"sphere {center} {radius} {color}");
        public static void DrawLine(Vector3 from, Vector3 to) => drawn.Add($"line {from} {to} {color}");
        public static void DrawRay(Vector3 from, Vector3 direction) => drawn.Add($"ray {from} {direction} {color}");
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame {}
}
