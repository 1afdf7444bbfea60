// Stand-in for the Unity engine, not the real one: time, input, saved prefs, logging and the plain
// holders (animation, sound, light, sprites, UI), written from how the game's scripts call them.
// There is no renderer and no sound device: these only keep their state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The frame step times timeScale, so a timeScale of 0 freezes play.</summary>
        public static float deltaTime;
        public static float timeScale = 1;
        public static int frameCount;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        /// <summary>At the end of the frame the scene goes and the named one is built.</summary>
        public static void LoadLevel(string name) { Host.RequestLoad(name); }

        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && Host.fire1Up; }
    }

    public static class GUI
    {
        /// <summary>Draws nothing; true in the frame that the host presses the button with this text.</summary>
        public static bool Button(Rect position, string text) { return Host.guiPressed == text; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    /// <summary>Kept for the whole run, across scene loads.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key)
        {
            int v;
            return values.TryGetValue(key, out v) ? v : 0;
        }

        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Animation : Behaviour
    {
        string current;

        public bool Play(string animation) { current = animation; return true; }
        public void CrossFade(string animation) { current = animation; }
        public bool IsPlaying(string name) { return current == name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { ints[name] = value; }

        public int GetInteger(string name)
        {
            int v;
            return ints.TryGetValue(name, out v) ? v : 0;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { isPlaying = true; }
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Sprite : Object
    {
    }

    public class GUITexture : Behaviour
    {
        public Color color;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
        public Sprite sprite;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
