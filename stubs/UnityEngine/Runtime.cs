// Stand-in for the Unity engine: time, input, screen, application, PlayerPrefs and the log. The
// Host and the tests set the input, the screen and the platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>A Down or Up, a Began or Ended, lasts one frame.</summary>
    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static bool mouseDown, mouseUp, mouseHeld;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get { return touches.Count; } }

        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 is ever pressed in this stub, so buttons 1 and 2 always read false, unlike
        /// Unity, which reports the right and middle mouse buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

        public static void SetTouch(int fingerId, TouchPhase phase, Vector2 position)
        {
            var touch = new Touch { fingerId = fingerId, phase = phase, position = position };
            int index = touches.FindIndex(t => t.fingerId == fingerId);
            if (index < 0) touches.Add(touch);
            else touches[index] = touch;
        }

        /// <summary>pressed: true for a press, false for a release, null for a move.</summary>
        public static void SetMouse(bool? pressed, Vector2 position)
        {
            mousePosition = position;
            if (pressed == true) mouseDown = mouseHeld = true;
            if (pressed == false)
            {
                mouseUp = true;
                mouseHeld = false;
            }
        }

        internal static void EndFrame()
        {
            touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < touches.Count; i++)
            {
                Touch t = touches[i];
                t.phase = TouchPhase.Stationary;
                touches[i] = t;
            }
            mouseDown = mouseUp = false;
        }

        internal static void Clear()
        {
            touches.Clear();
            mouseDown = mouseUp = mouseHeld = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here so the Host and tests choose the size; Unity's Screen.width and height
        /// only report the display.
        /// </summary>
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXEditor, OSXPlayer, OSXWebPlayer, WindowsWebPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static bool runInBackground { get; set; }
        public static int loadedLevel { get; internal set; }

        /// <summary>Done at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.LoadLater(name); }

        public static void LoadLevel(int index) { Engine.LoadLater(index); }
    }

    /// <summary>Kept in a plain text file in the working directory, a key and value a line.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            int split = line.LastIndexOf(' ');
                            values[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save() { File.WriteAllLines(FileName, Values.Select(p => p.Key + " " + p.Value)); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(FileName);
        }

        internal static void Reload() { values = null; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    }
}
