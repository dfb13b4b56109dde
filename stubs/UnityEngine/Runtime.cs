// Stand-in for the game engine's runtime services (the engine is not rebuilt here): time, input,
// screen, application, saved preferences, resources, logging, cameras, ray casts, frustum tests
// and the immediate-mode GUI. What the host sets for them is in EnginePlayer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum TouchPhase { Began }
    public enum KeyCode { None, Escape }
    public enum ScreenOrientation { Portrait }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Japanese, Unknown }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the host set for this frame: a tap gives the mouse press and a beginning touch.</summary>
    public static class Input
    {
        internal static bool tapped;
        internal static KeyCode keyDown;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 can report a press, and only on a tap. Unity reports the other mouse
        /// buttons as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapped; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == keyDown; }
        public static Touch[] touches
        {
            get { return tapped ? new[] { new Touch { position = mousePosition, phase = TouchPhase.Began } } : new Touch[0]; }
        }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed portrait size unless the host sets it. Unity reports the real screen
        /// or window size.
        /// </summary>
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static ScreenOrientation orientation { get; set; }
        public static int sleepTimeout { get; set; }
    }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;
        /// <summary>
        /// This is always NotReachable, whatever the machine's connection. Unity reports the
        /// device's actual reachability.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.NotReachable; } }

        /// <summary>The host builds that scene at the end of this frame.</summary>
        public static void LoadLevel(string name) { EnginePlayer.pendingScene = name; }
        /// <summary>
        /// This only logs the address. Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Kept in memory and, when the host names a file, written to it at every change.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length != 3) continue;
                if (f[1] == "int") values[f[0]] = int.Parse(f[2], CultureInfo.InvariantCulture);
                if (f[1] == "float") values[f[0]] = float.Parse(f[2], CultureInfo.InvariantCulture);
            }
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            File.WriteAllLines(file, values.Select(kv => kv.Key + (kv.Value is int ? " int " : " float ")
                + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
        public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0f; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
    }

    public static class Resources
    {
        /// <summary>The prefab that the host registered under that path, or null.</summary>
        public static Object Load(string path)
        {
            GameObject prefab;
            return EnginePlayer.prefabs.TryGetValue(path, out prefab) ? prefab : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// This writes to the console just as Log does, with no error level. Unity's console marks
        /// these messages as errors.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box collider of an active object that the ray meets within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (GameObject go in EnginePlayer.scene.Where(g => g.activeInHierarchy).ToList())
                foreach (Collider c in go.components.OfType<Collider>())
                {
                    float t;
                    if (c.enabled && Enter(ray, c.WorldBounds, out t) && t <= best)
                    {
                        best = t;
                        hitInfo = new RaycastHit { collider = c };
                    }
                }
            return hitInfo.collider != null;
        }

        static bool Enter(Ray ray, Bounds b, out float enter)
        {
            // Because near starts at 0, a ray whose origin lies inside a box hits it at distance
            // 0. Unity's Raycast does not report a collider that contains the ray's origin.
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z }, hi = { b.max.x, b.max.y, b.max.z };
            enter = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            enter = near;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first enabled camera of an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return EnginePlayer.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = HalfHeight(p.z);
            float u = p.x / Screen.width * 2f - 1f, v = p.y / Screen.height * 2f - 1f;
            return transform.position + transform.forward * p.z + transform.right * (u * h * aspect) + transform.up * (v * h);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane));
            return new Ray(near, orthographic ? transform.forward : near - transform.position);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 d = w - transform.position;
            float z = Vector3.Dot(d, transform.forward);
            float h = HalfHeight(z);
            float u = Vector3.Dot(d, transform.right) / (h * aspect), v = Vector3.Dot(d, transform.up) / h;
            return new Vector3((u + 1f) / 2f * Screen.width, (v + 1f) / 2f * Screen.height, z);
        }
    }

    public static class GeometryUtility
    {
        /// <summary>The six planes of the camera's view, left, right, bottom, top, near and far,
        /// their normals pointing inward.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 pos = t.position, f = t.forward, r = t.right, u = t.up;
            var planes = new Plane[6];
            if (camera.orthographic)
            {
                float h = camera.orthographicSize, w = h * camera.aspect;
                planes[0] = new Plane(r, pos - r * w);
                planes[1] = new Plane(-r, pos + r * w);
                planes[2] = new Plane(u, pos - u * h);
                planes[3] = new Plane(-u, pos + u * h);
            }
            else
            {
                float th = (float)Math.Tan(camera.fieldOfView * Math.PI / 360.0), tw = th * camera.aspect;
                planes[0] = new Plane(f * tw + r, pos);
                planes[1] = new Plane(f * tw - r, pos);
                planes[2] = new Plane(f * th + u, pos);
                planes[3] = new Plane(f * th - u, pos);
            }
            planes[4] = new Plane(f, pos + f * camera.nearClipPlane);
            planes[5] = new Plane(-f, pos + f * camera.farClipPlane);
            return planes;
        }

        /// <summary>True unless the box lies wholly outside one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 e = bounds.extents, n = p.normal;
                float reach = Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
                if (p.GetDistanceToPoint(bounds.center) + reach < 0) return false;
            }
            return true;
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.white;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle();
    }

    /// <summary>Draws nothing: what it is asked to draw in a frame is kept for the host to show.</summary>
    public static class GUI
    {
        static GUISkin current;
        static readonly GUISkin builtIn = new GUISkin();
        public static GUISkin skin { get { return current ?? builtIn; } set { current = value; } }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            EnginePlayer.drawn.Add(new EnginePlayer.GuiItem { rect = position, text = text, style = style });
        }

        /// <summary>True when this frame's tap falls inside the rect (GUI coordinates, from the top left).</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            EnginePlayer.drawn.Add(new EnginePlayer.GuiItem { rect = position, text = text, style = style, button = true });
            Vector3 m = Input.mousePosition;
            return Input.tapped && position.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }
}
