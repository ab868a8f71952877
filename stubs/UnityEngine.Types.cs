// Stand-in for the Unity engine's value types, assets, rendering, audio, 2D physics and services
// (UnityEngine), only as far as the game's scripts call them. Nothing is drawn or played: what the
// scripts set is kept, so the host and the tests can see it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine {

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { return magnitude > 0 ? this / magnitude : this; } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        /// <summary>
        /// The comparison here is exact, while Unity's operator counts two vectors as equal when
        /// they differ by less than a tiny tolerance.
        /// </summary>
        public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public override bool Equals(object o) { return o is Vector2 v && v == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0, 1);
            return a + (b - a) * t;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    // Types that ES2Init registers and nothing else uses.
    public struct Vector4 { }
    public struct Quaternion { }
    public struct Color32 { }
    public struct Bounds { }
    public struct Matrix4x4 { }
    public struct BoneWeight { }
    public struct GradientAlphaKey { }
    public struct GradientColorKey { }
    public class Gradient { }
    public class Mesh : Object { }
    public class Material : Object { }
    public class BoxCollider : Component { }
    public class CapsuleCollider : Component { }
    public class SphereCollider : Component { }
    public class MeshCollider : Component { }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture {
        public static Texture2D whiteTexture { get; } = new Texture2D { name = "white" };
    }

    public class SpriteRenderer : Component {
        public Sprite sprite;
        public bool flipX;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class Animator : Behaviour {
        public List<string> triggers = new List<string>();
        /// <summary>The host's stand-in for animation events: called with each trigger.</summary>
        public Action<string> onTrigger;

        public void SetTrigger(string name) {
            triggers.Add(name);
            if (onTrigger != null) onTrigger(name);
        }
        public void Stop() {
            enabled = false;
        }
    }

    public class AudioClip : Object {
        public int samples;
        public int channels;
        public int frequency;
        float[] data;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
        }
        public bool GetData(float[] target, int offsetSamples) {
            Array.Copy(data, offsetSamples * channels, target, 0, Math.Min(target.Length, data.Length - offsetSamples * channels));
            return true;
        }
        public bool SetData(float[] source, int offsetSamples) {
            Array.Copy(source, 0, data, offsetSamples * channels, Math.Min(source.Length, data.Length - offsetSamples * channels));
            return true;
        }
    }

    /// <summary>Plays nothing; keeps what it was told.</summary>
    public class AudioSource : Behaviour {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying;
        public AudioClip lastOneShot;

        public void Play() {
            isPlaying = true;
        }
        public void Stop() {
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip clip) {
            lastOneShot = clip;
        }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D {
        /// <summary>The nearest box collider of the scenes that the segment touches.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
            Vector2 dir = direction.normalized;
            RaycastHit2D hit = new RaycastHit2D();
            // Only box colliders are tested, as axis-aligned boxes from the offset and size that
            // ignore the transform's scale and rotation; Unity's raycast tests every 2D collider
            // shape with its transform.
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>()) {
                Vector2 centre = (Vector2)box.transform.position + box.offset;
                float enter = 0, exit = distance;
                if (!slab(origin.x, dir.x, centre.x, box.size.x / 2, ref enter, ref exit)) continue;
                if (!slab(origin.y, dir.y, centre.y, box.size.y / 2, ref enter, ref exit)) continue;
                if (hit.collider == null || enter < hit.distance) {
                    hit.collider = box;
                    hit.distance = enter;
                }
            }
            return hit;
        }

        static bool slab(float from, float dir, float centre, float half, ref float enter, ref float exit) {
            if (dir == 0) return Math.Abs(from - centre) <= half;
            float a = (centre - half - from) / dir, b = (centre + half - from) / dir;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }

    public static class Resources {
        static Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        /// <summary>The host registers what a path holds.</summary>
        public static void Register(string path, Object[] objects) {
            assets[path] = objects;
        }
        public static T[] LoadAll<T>(string path) where T : Object {
            return assets.TryGetValue(path, out Object[] found) ? found.OfType<T>().ToArray() : new T[0];
        }
    }

    public static class JsonUtility {
        /// <summary>
        /// System.Text.Json with fields included writes public fields and public properties, but
        /// not private fields marked SerializeField; Unity's JsonUtility writes public and
        /// SerializeField fields and no properties.
        /// </summary>
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }
        public static T FromJson<T>(string json) {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Time {
        public static float deltaTime;
    }

    public static class Screen {
        /// <summary>
        /// The screen size is fixed to a portrait size, unlike Unity, which reports the real
        /// screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public static class Application {
        /// <summary>
        /// This is always false here, while Unity gives true when running in the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        /// <summary>Set by the host and by each test.</summary>
        public static string persistentDataPath = ".";
    }

    public static class GUI {
        public static Color color;
        /// <summary>
        /// Draws nothing.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.UI {

    public class Text : Behaviour {
        public string text = string.Empty;
    }

    public class Button : Behaviour {
        public bool interactable = true;
    }

    public class RawImage : Behaviour {
        public Texture texture;
    }

    public class Slider : Behaviour {
        float sliderValue;
        /// <summary>Called with the new value whenever value is set, as Unity's slider does.</summary>
        public Action<float> onValueChanged;

        public float value {
            get { return sliderValue; }
            // Unity's slider clamps the value to its minimum and maximum and calls its listeners
            // only when the value changes; this one keeps any value and calls on every set, even
            // an unchanged one.
            set {
                sliderValue = value;
                if (onValueChanged != null) onValueChanged(value);
            }
        }
    }
}
