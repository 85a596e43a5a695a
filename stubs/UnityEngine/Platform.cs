// Stand-in for the Unity engine (UnityEngine): input, camera, time, sound, stored preferences, resources and
// the application, with only the members that the game's scripts call. The screen is 1080x1920.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static int touchCount => Engine.touches.Length;
        public static Touch[] touches => Engine.touches;
        /// <summary>
        /// Always zero here, while Unity reports the mouse position in pixels.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / 1080, position.y / 1920, position.z);
        /// <summary>
        /// The position is ignored and an empty ray is returned, unlike Unity, which casts from the
        /// camera through that point.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray();
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get; internal set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Only logs the clip's name; no sound plays, unlike Unity.
        /// </summary>
        public void Play() => Debug.Log("sound " + clip?.name + (AudioListener.pause ? " (paused)" : ""));
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, so that progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        const string store = "PlayerPrefs.txt";
        internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>(StringComparer.Ordinal);

        static PlayerPrefs()
        {
            if (!File.Exists(store)) return;
            foreach (var line in File.ReadAllLines(store))
            {
                var pair = line.Split('=');
                values[pair[0]] = int.Parse(pair[1]);
            }
        }

        public static int GetInt(string key) => values.TryGetValue(key, out var value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            values[key] = value;
            File.WriteAllLines(store, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Clear()
        {
            values.Clear();
            File.Delete(store);
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.resources.TryGetValue(path, out var prefab) ? prefab : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }
    public enum DeviceOrientation { PortraitUpsideDown }

    public static class Application
    {
        /// <summary>A placeholder for the bundle identifier of the player settings.</summary>
        public static string identifier => "com.example.paperbin";
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit()
        {
            Debug.Log("Application.Quit: the game quits");
            Engine.Quit = true;
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }
}
