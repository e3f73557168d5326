// Stand-in for the Unity engine: the members that the scripts in src/ call, and Player for Unity's
// player loop. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public record struct Vector3(float x, float y, float z)
    {
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color black => new Color(0, 0, 0, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color Lerp(Color from, Color to, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
    }

    public record struct Keyframe(float time, float value);

    public class AnimationCurve
    {
        readonly Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        // Straight lines between keys, held flat before the first key and after the last.
        public float Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time < keys[i].time)
                    return keys[i - 1].value + (keys[i].value - keys[i - 1].value)
                        * (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
            return keys[keys.Length - 1].value;
        }
    }

    public class Object { public string name; }
    public class Sprite : Object { }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.objects.Add(this);
        }
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 forward = new Vector3(0, 0, 1);
        public void LookAt(Transform target)
        {
            float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
            float length = MathF.Sqrt(x * x + y * y + z * z);
            forward = new Vector3(x / length, y / length, z / length);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        // Runs the routine to its first yield at once, as Unity does.
        public void StartCoroutine(IEnumerator routine)
        {
            // Each later step runs once per frame, whatever the routine yields; Unity instead
            // waits out a yielded WaitForSeconds or nested routine.
            if (routine.MoveNext()) Player.coroutines.Add(routine);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class AudioSource : Component
    {
        public float time;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public static class Time
    {
        public static float deltaTime, time;
        /// <summary>
        /// Here this is the frame clock that Frame advances, whereas Unity's realtimeSinceStartup
        /// is wall-clock time.
        /// </summary>
        public static float realtimeSinceStartup => time;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int seed { set { generator = new System.Random(value); } }
        public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public static class Resources
    {
        // One asset a file in Resources/<path>, in name order, named after the file.
        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
    }

    /// <summary>
    /// Setting this has no effect here; in Unity it shows or hides the cursor.
    /// </summary>
    public static class Cursor { public static bool visible; }
    public static class Input { public static bool GetKeyDown(string name) => name == Player.key; }
    public static class Application { public static void Quit() { Player.quit = true; } }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
    /// <summary>
    /// The URL is ignored and nothing is fetched, whereas Unity's WWW starts a download.
    /// </summary>
    public class WWW { public WWW(string url) { } }

    // Unity's player loop: Frame is one frame of it, Run plays frames in real time until Application.Quit.
    public static class Player
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        public static string key;
        public static bool quit;
        static float fixedTime;

        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            Time.time = fixedTime = 0;
            quit = false;
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        // Start, Update and FixedUpdate are private in the scripts: called by name, as Unity does.
        static void Call(MonoBehaviour script, string method) =>
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);

        public static void Frame(float deltaTime)
        {
            var waiting = coroutines.ToList();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            // Time.deltaTime still holds the frame's delta during these calls, whereas Unity gives
            // FixedUpdate its fixed step, 0.02 s by default.
            for (; fixedTime + 0.02f <= Time.time; fixedTime += 0.02f)
                Scripts().ForEach(s => Call(s, "FixedUpdate"));
            Scripts().ForEach(s => Call(s, "Update"));
            foreach (var routine in waiting)
                if (!routine.MoveNext()) coroutines.Remove(routine);
            foreach (var song in objects.Select(o => o.GetComponent<AudioSource>()).Where(s => s != null && s.isPlaying))
                song.time += deltaTime;
            key = null;
        }

        public static void Run()
        {
            var clock = Stopwatch.StartNew();
            double last = 0, shown = 0;
            while (!quit)
            {
                Thread.Sleep(16);
                if (!Console.IsInputRedirected && Console.KeyAvailable)
                    key = Console.ReadKey(true).Key.ToString().ToLowerInvariant();
                double now = clock.Elapsed.TotalSeconds;
                Frame((float)(now - last));
                last = now;
                if (now >= shown)
                {
                    Show();
                    shown += 1;
                }
            }
        }

        // The renderer's stand-in.
        static void Show()
        {
            Console.WriteLine($"-- {Time.time:F1} s");
            foreach (var o in objects)
            {
                var sprite = o.GetComponent<SpriteRenderer>();
                var image = o.GetComponent<UI.Image>();
                Console.WriteLine($"{o.name} {o.transform.position}" + (sprite != null ? $" sprite {sprite.sprite?.name} flipX {sprite.flipX}"
                    : image != null ? $" image {image.sprite?.name} alpha {image.color.a:F2}" : ""));
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }
}
