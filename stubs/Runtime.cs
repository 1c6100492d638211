// Stand-in for Unity's runtime services: time, input, screen, camera, physics bodies, saved
// preferences, logging, quitting and loaded resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        /// <summary>
        /// deltaTime is a writable field fixed at 1/30 s here, whereas Unity's is read-only and
        /// measured each frame.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static float timeScale = 1;
        public static float realtimeSinceStartup;
        public static float unscaledDeltaTime = 1f / 30f;
    }

    public enum KeyCode
    {
        Backspace,
        Escape,
        B,
        M,
    }

    /// <summary>The host presses, moves and releases the pointer; a key is down for one frame.</summary>
    public static class Input
    {
        static bool held;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button)
        {
            // Only the left button (0) can ever be held in this stub; Unity reports every mouse
            // button.
            return button == 0 && held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static void Press(Vector3 position)
        {
            mousePosition = position;
            held = true;
        }

        public static void Move(Vector3 position)
        {
            mousePosition = position;
        }

        public static void Release()
        {
            held = false;
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>Orthographic: orthographicSize world units from the centre to the top edge.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 16;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            // Picks the first camera whose object is active, whereas Unity's main is the first
            // enabled camera tagged MainCamera.
            get { return Engine.cameras.Find(c => c.gameObject.activeInHierarchy); }
        }

        float PixelsPerUnit
        {
            get { return Screen.height / (2f * orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            // Ignores the camera's rotation and its rect, which Unity's projection takes into
            // account.
            return new Vector3(Screen.width / 2f + d.x * PixelsPerUnit, Screen.height / 2f + d.y * PixelsPerUnit, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }
    }

    /// <summary>Moves its object by velocity each physics step; no gravity is applied.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>An axis-aligned box of size times the object's lossyScale.</summary>
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, a key and its value a line.</summary>
    public static class PlayerPrefs
    {
        const string File = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(File))
                    {
                        foreach (string line in System.IO.File.ReadAllLines(File))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values)
                lines.Add(kv.Key + "\t" + kv.Value);
            System.IO.File.WriteAllLines(File, lines);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string s;
            int v;
            return Values.TryGetValue(key, out s) && int.TryParse(s, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            // Each setter writes the whole file at once here; Unity keeps changes in memory until
            // Save or quit.
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string s;
            return Values.TryGetValue(key, out s) ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            // Goes to standard output just like Log, whereas Unity logs it as an error.
            Console.WriteLine(message);
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quitRequested = true;
        }
    }

    /// <summary>Returns what the host registered under a path.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            registry[path] = asset;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            registry.TryGetValue(path, out asset);
            return asset as T;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
