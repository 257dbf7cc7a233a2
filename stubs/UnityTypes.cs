// Stand-in for the Unity engine (namespace UnityEngine): value types, clock, input, screen, camera, logging,
// PlayerPrefs (a plain key/value file), Resources, and the plain data components the game's scripts touch.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static bool operator ==(Vector2 a, Vector2 b) => (a - b).x * (a - b).x + (a - b).y * (a - b).y < 1e-10f;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object o) => o is Vector2 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode();
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(Vector3 e)
        {
            float h = Mathf.Deg2Rad / 2;
            Quaternion qx = new Quaternion(Mathf.Sin(e.x * h), 0, 0, Mathf.Cos(e.x * h));
            Quaternion qy = new Quaternion(0, Mathf.Sin(e.y * h), 0, Mathf.Cos(e.y * h));
            Quaternion qz = new Quaternion(0, 0, Mathf.Sin(e.z * h), Mathf.Cos(e.z * h));
            return qy * qx * qz;
        }

        public Vector3 eulerAngles
        {
            get
            {
                float ex = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1f, 1f));
                float ey = (float)Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
                float ez = (float)Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
                return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public static Color operator -(Color x, Color y) => new Color(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
        public override bool Equals(object o) => o is Color c && r == c.r && g == c.g && b == c.b && a == c.a;
        public override int GetHashCode() => r.GetHashCode() ^ a.GetHashCode();
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Ceil(float f) => (float)Math.Ceiling(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
        public static float DeltaAngle(float current, float target)
        {
            float d = Repeat(target - current, 360);
            return d > 180 ? d - 360 : d;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned here, whereas Unity's float Range
        /// includes max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = random.NextDouble() * 2 * Math.PI, r = Math.Sqrt(random.NextDouble());
                return new Vector2((float)(r * Math.Cos(angle)), (float)(r * Math.Sin(angle)));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        /// <summary>
        /// A fixed 0.02 here, whereas in Unity this value is settable, with 0.02 as its default.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>Touch and mouse button 0 as one pointer; the host presses, drags and releases it.</summary>
    public static class Input
    {
        static bool held, pressed, released;
        static Vector3 pointer;
        static int touches;

        public static Vector3 mousePosition => pointer;
        public static int touchCount => touches;
        /// <summary>
        /// Only button 0 is read here and other buttons give false, whereas Unity reports each real
        /// mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
        public static bool GetMouseButton(int button) => button == 0 && held;
        /// <summary>
        /// The index is ignored and every index gives the one pointer, whereas Unity throws for an
        /// index past touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { position = pointer };

        public static void Press(float x, float y) { pointer = new Vector3(x, y); held = pressed = true; touches = 1; }
        public static void Drag(float x, float y) => pointer = new Vector3(x, y);
        // As on a phone, the touch is still counted in the frame it ends.
        public static void Release() { held = false; released = true; }

        internal static void EndFrame()
        {
            pressed = false;
            if (released) touches = 0;
            released = false;
        }

        internal static void Clear() { held = pressed = released = false; touches = 0; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, with a default of 540 by 960, whereas Unity's are read-only and give the
        /// real window size.
        /// </summary>
        public static int width { get; set; } = 540;
        public static int height { get; set; } = 960;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = orthographicSize * 2 / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public enum SystemLanguage { Arabic, Chinese, ChineseSimplified, ChineseTraditional, English, French, German, Indonesian, Japanese, Korean, Portuguese, Russian, Spanish, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>
        /// Only raises a flag for the host, whereas Unity's Quit closes the player.
        /// </summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    /// <summary>Saved values kept in a plain file (type, key and value a line), written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, (char type, string value)> values = new Dictionary<string, (char, string)>();
        static string file;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Open(string path)
        {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t', 3);
                if (parts.Length == 3) values[parts[1]] = (parts[0][0], parts[2]);
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => Put(key, 'i', value.ToString(Inv));
        public static void SetFloat(string key, float value) => Put(key, 'f', value.ToString("R", Inv));
        public static void SetString(string key, string value) => Put(key, 's', value);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string s ? int.Parse(s, Inv) : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f') is string s ? float.Parse(s, Inv) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;

        static string Get(string key, char type) => values.TryGetValue(key, out var v) && v.type == type ? v.value : null;

        static void Put(string key, char type, string value)
        {
            values[key] = (type, value);
            if (file != null) File.WriteAllLines(file, values.Select(kv => kv.Value.type + "\t" + kv.Key + "\t" + kv.Value.value));
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>Reads Resources/&lt;path&gt;.txt beside the game's assembly.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Gives null for any type other than TextAsset and for any path without a .txt file,
            // whereas Unity loads any asset type from the Resources folders.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
            return (T)(Object)new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Vector2 size;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public AudioClip clip;
        // No sound: the clip asked for is kept as the one last played.
        public void PlayOneShot(AudioClip one) => clip = one;
    }

    public class Canvas : Behaviour { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public float mass = 1;
        // Stored, not simulated: a force acts as one physics step's change of velocity.
        public void AddForce(Vector2 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
        public void Sleep() => velocity = Vector2.zero;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
        public ContactPoint2D(Vector2 point) { this.point = point; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public ContactPoint2D[] contacts { get; }
        public Collision2D(GameObject other, params ContactPoint2D[] contacts) { gameObject = other; this.contacts = contacts; }
    }
}
