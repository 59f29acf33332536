// Stand-in for the rest of the Unity engine that these scripts touch: rendering, audio, physics,
// input, GUI, scenes, resources, application and settings. A renderer, a sound device and a
// physics engine are not rebuilt: these hold or ignore their values, Physics.Raycast tests
// axis-aligned boxes, sounds are printed, and input comes from the start (host/).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This stub always gives the fixed step, unscaled by timeScale, unlike Unity, where
        /// deltaTime is the measured frame time scaled by timeScale.
        /// </summary>
        public static float deltaTime => Engine.FixedStep;
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString() ?? "Null");
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 4;
        public int height { get; set; } = 4;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture { }

    public class Sprite : Object
    {
        /// <summary>
        /// Rect and pivot are ignored here; the sprite only takes the texture's name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string property, Texture texture) => values[property] = texture;
        public Texture GetTexture(string property) => values.TryGetValue(property, out object v) ? v as Texture : null;
        public void SetColor(string property, Color color) => values[property] = color;
        public void SetFloat(string property, float value) => values[property] = value;
    }

    public class Renderer : Component
    {
        [NonSerialized] Material instance;
        public bool enabled { get; set; } = true;
        /// <summary>Each renderer gets its own material on first use.</summary>
        public Material material => instance ??= new Material();
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public float fieldOfView = 60f;

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (point - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);
            float z = Math.Abs(l.z) < 1e-4f ? 1e-4f : l.z;
            return new Vector3(Screen.width / 2f + l.x * f / z, Screen.height / 2f + l.y * f / z, l.z);
        }
    }

    public class Light : Behaviour
    {
        public float range = 10f;
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
        /// <summary>
        /// AddForce does nothing here, unlike Unity, which applies the force to the body.
        /// </summary>
        public void AddForce(Vector3 force) { }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Nearest enabled box collider of an active object within maxDistance, as a world
        /// axis-aligned box (rotation ignored); a box that holds the origin is skipped.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            direction = direction.normalized;
            float best = maxDistance + 1e-5f;
            bool found = false;
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            foreach (GameObject g in Engine.objects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    if (!(c is BoxCollider box) || !box.enabled || box.destroyed) continue;
                    Vector3 centre = g.transform.position + box.center;
                    float[] min = { centre.x - box.size.x / 2, centre.y - box.size.y / 2, centre.z - box.size.z / 2 };
                    float[] max = { centre.x + box.size.x / 2, centre.y + box.size.y / 2, centre.z + box.size.z / 2 };
                    bool inside = true;
                    for (int i = 0; i < 3; i++) inside &= o[i] > min[i] && o[i] < max[i];
                    if (inside) continue;
                    float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
                    int axis = -1;
                    bool miss = false;
                    for (int i = 0; i < 3 && !miss; i++)
                    {
                        if (Math.Abs(d[i]) < 1e-8f) { miss = o[i] < min[i] || o[i] > max[i]; continue; }
                        float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                        if (t1 > t2) (t1, t2) = (t2, t1);
                        if (t1 > tNear) { tNear = t1; axis = i; }
                        tFar = Math.Min(tFar, t2);
                        miss = tNear > tFar;
                    }
                    if (miss || axis < 0 || tNear < 0 || tNear >= best) continue;
                    best = tNear;
                    found = true;
                    float[] n = new float[3];
                    n[axis] = d[axis] > 0 ? -1 : 1;
                    hitInfo = new RaycastHit { transform = g.transform, point = origin + direction * tNear, normal = new Vector3(n[0], n[1], n[2]) };
                }
            }
            return found;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float time;

        /// <summary>There is no sound device: playing prints the clip.</summary>
        public void Play()
        {
            if (clip != null) Engine.Log("sound " + clip.name);
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
        UpArrow, DownArrow, LeftArrow, RightArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter,
        Mouse0, Mouse1, Mouse2,
        JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7
    }

    /// <summary>Reads the keys, mouse and input settings that the start feeds into Engine.</summary>
    public static class Input
    {
        static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
        public static bool GetKey(KeyCode key) => Engine.Held.Contains(key);
        public static bool GetKey(string name) => GetKey(Key(name));
        public static bool GetKeyDown(KeyCode key) => Engine.Down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
        public static bool GetKeyUp(KeyCode key) => Engine.Up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

        static InputAxis Axis(string name) =>
            Engine.Axes.TryGetValue(name, out InputAxis a) ? a : throw new ArgumentException("Input Axis " + name + " is not setup.");

        public static float GetAxis(string name)
        {
            InputAxis a = Axis(name);
            if (a.mouseAxis >= 0) return (a.mouseAxis == 0 ? Engine.MouseDelta.x : Engine.MouseDelta.y) * 0.1f;
            // Keys give -1, 0 or 1 at once, without the gradual rise and fall that Unity's GetAxis
            // adds for keyboard axes.
            return (GetKey(a.positive) ? 1 : 0) - (a.negative != KeyCode.None && GetKey(a.negative) ? 1 : 0);
        }

        public static bool GetButtonDown(string name) => GetKeyDown(Axis(name).positive);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 1280, height = 800;
        public static bool fullScreen = true;
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1024, height = 768 }, new Resolution { width = 1280, height = 800 },
            new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 }
        };

        /// <summary>
        /// The new size applies at once here, while Unity switches the resolution only after the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum ColorSpace { Gamma, Linear }

    public static class QualitySettings
    {
        static int level = 3;
        public static string[] names => new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        /// <summary>
        /// This stub fixes the colour space at Gamma, while Unity reports the project's colour
        /// space setting.
        /// </summary>
        public static ColorSpace activeColorSpace => ColorSpace.Gamma;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = Math.Clamp(index, 0, 5);
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static Color ambientSkyColor;
        public static float fogDensity;
        public static Color fogColor;
    }

    public static class Graphics
    {
        /// <summary>
        /// Blit copies nothing here, unlike Unity, which renders source into dest.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest) { }
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;

        /// <summary>
        /// Quit only sets the flag that the loops in Program and Frames check, so the process runs
        /// on until they stop, unlike a Unity player, which exits.
        /// </summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
            Engine.Log("quit");
        }

        /// <summary>Writes a blank 1x1 PNG under that name (relative names go under the start's folder).</summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(Engine.DataPath, filename), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            Engine.Log("screenshot " + filename);
        }
    }

    /// <summary>The start hands the assets over through Engine.LoadAsset; one object per path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // Every path gets an object from Engine.LoadAsset, and the first one is kept. Unity
            // gives null for a path with no asset.
            if (!cache.TryGetValue(path, out Object o)) cache[path] = o = Engine.LoadAsset(path);
            return o;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>Labels drawn in a frame are kept, for the start's `show`.</summary>
    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static Color color = Color.white;
        /// <summary>
        /// Nothing is drawn here, unlike Unity; the text is only collected for the frame, and style
        /// and position are ignored.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Engine.labelsThisFrame.Add(text);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public abstract class PropertyAttribute : Attribute { }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public sealed class ExecuteInEditMode : Attribute { }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public sealed class HelpURLAttribute : Attribute
    {
        public HelpURLAttribute(string url) { }
    }
}
