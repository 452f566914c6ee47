// Stand-in for the engine's state-keeping components and services (UnityEngine): animation, audio,
// physics flags, materials, sprites, settings storage and device facts. Calls keep their state and
// print one line where the game would show or play something.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        /// <summary>
        /// Any name is accepted and remembered here; Unity's Animator logs a warning for a
        /// parameter its controller does not define.
        /// </summary>
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        /// <summary>
        /// A trigger stays true here until SetBool clears it, whereas Unity's Animator resets a
        /// trigger once a transition consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Console.WriteLine($"[Animator] {this.name}: trigger {name}");
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            Console.WriteLine($"[Animator] {this.name}: {name} = {value}");
        }

        /// <summary>A bool, or whether a trigger has been set.</summary>
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => Set(true, "play");
        public void Stop() => Set(false, "stop");
        public void Pause() => Set(false, "pause");

        void Set(bool playing, string what)
        {
            isPlaying = playing;
            Console.WriteLine($"[AudioSource] {name}: {what}");
        }
    }

    public static class AudioListener
    {
        internal static float vol = 1;

        public static float volume
        {
            get => vol;
            set { vol = value; Console.WriteLine($"[AudioListener] volume {value}"); }
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public void SetFloat(string property, float value) => floats[property] = value;
        public float GetFloat(string property) => floats.TryGetValue(property, out var v) ? v : 0;
    }

    /// <summary>Missing art: a named blank placeholder.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public static class Application
    {
        /// <summary>
        /// Only prints the address, where Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine($"[Application] open {url}");
    }

    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() => level;

        public static void SetQualityLevel(int index)
        {
            level = index;
            Console.WriteLine($"[QualitySettings] level {index}");
        }
    }

    public static class SystemInfo
    {
        /// <summary>This machine's memory in MB.</summary>
        public static int systemMemorySize = (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
        /// <summary>There is no graphics card here: GRAPHICS_MEMORY_MB, else 0.</summary>
        public static int graphicsMemorySize = int.TryParse(Environment.GetEnvironmentVariable("GRAPHICS_MEMORY_MB"), out var mb) ? mb : 0;
    }

    /// <summary>
    /// Saved settings, kept in one file (PLAYERPREFS_FILE, else a file in the user's home folder) so that
    /// the next start finds them. Engine.Reset keeps them in memory only.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;
        static string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bus-game-prefs");

        static Dictionary<string, object> Store
        {
            get
            {
                if (store != null) return store;
                store = new Dictionary<string, object>();
                if (file != null && File.Exists(file))
                    foreach (var f in File.ReadAllLines(file).Select(l => l.Split('\t')))
                        store[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[2];
                return store;
            }
        }

        public static int GetInt(string key) => Store.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => Store.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            Store[key] = value;
            Console.WriteLine($"[PlayerPrefs] {key} = {value}");
            // Each Set rewrites the whole file at once; Unity's PlayerPrefs writes to disk on Save
            // or when the application quits.
            if (file != null)
                File.WriteAllLines(file, store.Select(p => $"{p.Key}\t{(p.Value is int ? "i" : "s")}\t{p.Value}"));
        }

        internal static void Reset()
        {
            store = new Dictionary<string, object>();
            file = null;
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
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

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
        }

        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        /// <summary>Degrees, applied z first, then x, then y, as the engine does.</summary>
        public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            float half = degrees * Mathf.Deg2Rad / 2, s = MathF.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, MathF.Cos(half));
        }

        /// <summary>Looks along forward with the world's up kept up.</summary>
        public static Quaternion LookRotation(Vector3 forward) => Euler(
            MathF.Atan2(-forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)) * Mathf.Rad2Deg,
            MathF.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0);

        /// <summary>Degrees from 0 to 360.</summary>
        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(-2 * (y * z - w * x), -1f, 1f))),
            Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        /// <summary>Eases an angle towards its target over about smoothTime seconds, the short way across 360/0.</summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unity floors smoothTime at 0.0001 and limits the change by a maxSpeed; neither is
            // done here, so a smoothTime of 0 makes omega infinite.
            target = current + ((target - current) % 360 + 540) % 360 - 180;
            // A critically damped spring, stepped by the frame's delta time.
            float omega = 2f / smoothTime, x = omega * Time.deltaTime;
            float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
            float change = current - target, temp = (currentVelocity + omega * change) * Time.deltaTime;
            currentVelocity = (currentVelocity - omega * temp) * exp;
            float output = target + (change + temp) * exp;
            if (target - current > 0 == output > target)
            {
                output = target;
                currentVelocity = 0;
            }
            return output;
        }
    }
}
