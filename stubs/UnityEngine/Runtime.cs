// Stand-in for Unity's runtime services and plain components (Time, Application, Screen, Debug, Resources, assets,
// Canvas, AudioSource, Animator, Rigidbody, ParticleSystem, KeyCode): no rendering, physics or sound, only the state
// the game reads back, simulated time and files read from the build output's Resources folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time { get; private set; }
        public static float unscaledTime => time;
        /// <summary>
        /// Both return the simulated time advanced once per frame, unlike Unity, where
        /// realtimeSinceStartup follows the wall clock.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            time += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            time = 0f;
            frameCount = 0;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = 60;
        public static string version => "1.0";

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "TypingPro");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    // reads <build output>/Resources/<path>.*: text for a TextAsset, a blank placeholder for art
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full));
            if (file == null) return null;
            Object asset;
            // A sprite is a 100 x 100 blank whatever the file holds, and any other T is a new
            // empty instance even if the file is not that kind of asset, unlike Unity, which loads
            // the real asset and gives null on a type mismatch.
            if (typeof(T) == typeof(TextAsset)) asset = new TextAsset(File.ReadAllText(file));
            else if (typeof(T) == typeof(Sprite)) asset = new Sprite(new Texture2D(100, 100), new Rect(0f, 0f, 100f, 100f));
            else asset = (Object)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(full);
            return (T)asset;
        }

        /// <summary>
        /// Does nothing here, unlike Unity, which frees the asset's loaded data.
        /// </summary>
        public static void UnloadAsset(Object asset) { }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Sprite(Texture2D texture, Rect rect)
        {
            this.texture = texture;
            this.rect = rect;
        }

        public Texture2D texture { get; }
        public Rect rect { get; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite(texture, rect) { name = texture.name };
    }

    public class AudioClip : Object { }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop, and PlayDelayed ignores its delay, unlike Unity, where
        /// isPlaying turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayDelayed(float delay) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        public void Emit(int count) => emitted += count;
    }

    // keeps the last trigger; the scene may attach a message to a trigger, sent to the GameObject when that
    // animation ends (an animation event)
    public class Animator : Behaviour, IFrameTick
    {
        public string lastTrigger;
        readonly Dictionary<string, (string message, float length)> events = new Dictionary<string, (string, float)>();
        [NonSerialized] float eventAt = -1f;

        public void AddAnimationEvent(string trigger, string message, float length) => events[trigger] = (message, length);

        public void SetTrigger(string name)
        {
            lastTrigger = name;
            eventAt = events.TryGetValue(name, out var e) ? Time.time + e.length : -1f;
        }

        void IFrameTick.Tick()
        {
            if (eventAt >= 0f && Time.time >= eventAt)
            {
                eventAt = -1f;
                gameObject.SendMessage(events[lastTrigger].message);
            }
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Quote, Comma, Minus, Period, Slash,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Semicolon, Equals, LeftBracket, Backslash, RightBracket, BackQuote, Tilde,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        RightShift, LeftShift
    }
}
