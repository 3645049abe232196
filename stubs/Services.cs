// Stand-in for the Unity engine's services that the scripts call: time, input, camera, log,
// saved ints, resources, scene loading, waits, sound, animation, colliders and canvas.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>One frame is 1/60 s of scaled time.</summary>
        public static float deltaTime => timeScale / 60f;
    }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static Vector3 delta;
        /// <summary>"Mouse X" and "Mouse Y" are the pointer's change since the last frame.</summary>
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? delta.x : axisName == "Mouse Y" ? delta.y : 0;
    }

    /// <summary>Screen units are world units.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Ints kept in a plain key=value file.</summary>
    public static class PlayerPrefs
    {
        static string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, int> values;

        /// <summary>The file's path: beside the program unless the host sets another.</summary>
        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, int> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, int>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                {
                    int eq = line.LastIndexOf('=');
                    if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                }
            return values;
        }

        public static int GetInt(string key, int defaultValue = 0) => Values().TryGetValue(key, out int v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Values()[key] = value;
            var lines = new List<string>();
            foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
            File.WriteAllLines(file, lines);
        }
    }

    public class TextAsset : Object
    {
        readonly string text;
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.json beside the program, or gives null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Engine.Load(name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Console.WriteLine("sound: " + gameObject.name);
    }

    /// <summary>Plays no animation.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class Rigidbody2D : Component { }

    public class Canvas : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.Load(sceneName);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
        /// <summary>What a tap on the toggle does: flips it.</summary>
        void OnPointerClick() => isOn = !isOn;
    }
}
