// The engine player's side of the engine stand-in: what only the host (examples/Player and the
// tests) calls. It registers scene builders and prefabs, sets the screen, language, prefs file
// and the next frame's input, runs frames, and reads back what the GUI drew.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class EnginePlayer
    {
        public class GuiItem
        {
            public Rect rect;
            public string text;
            public GUIStyle style;
            public bool button;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static List<GuiItem> drawn = new List<GuiItem>();
        internal static string pendingScene;
        internal static bool building;
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static string sceneName { get; private set; }
        public static IReadOnlyList<GuiItem> lastDrawn { get { return drawn; } }
        public static IEnumerable<GameObject> activeObjects { get { return scene.Where(g => g.activeInHierarchy); } }

        /// <summary>Empties the world and sets the screen, the system language and the prefs file
        /// (null: the prefs live in memory only).</summary>
        public static void Reset(int width, int height, SystemLanguage language, string prefsFile)
        {
            scene.Clear();
            prefabs.Clear();
            builders.Clear();
            destroyQueue.Clear();
            drawn.Clear();
            pendingScene = null;
            Screen.width = width;
            Screen.height = height;
            Application.systemLanguage = language;
            PlayerPrefs.Load(prefsFile);
            Time.time = 0f;
            GUI.skin = null;
        }

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        /// <summary>Makes a prefab out of an object: it leaves the scene and Resources.Load gives it.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (Transform t in Tree(prefab.transform)) scene.Remove(t.gameObject);
            prefabs[path] = prefab;
        }

        /// <summary>Destroys every object not kept, builds the named scene, and wakes its objects.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject go in scene.Where(g => g.transform.parent == null && !g.keptOnLoad).ToList()) Remove(go);
            sceneName = name;
            building = true;
            try { builders[name](); }
            finally { building = false; }
            foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToList()) AwakeTree(go);
        }

        /// <summary>The input of the next frame: a tap at a screen point (origin bottom left).</summary>
        public static void Tap(Vector2 screenPoint)
        {
            Input.tapped = true;
            Input.mousePosition = screenPoint;
        }

        public static void Key(KeyCode key) { Input.keyDown = key; }

        /// <summary>One frame: Start for new scripts, Update, OnGUI, then destroys and scene loads.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour mb in Live())
                if (!mb.started) { mb.started = true; mb.Call("Start"); }
            foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("Update");
            drawn = new List<GuiItem>();
            foreach (MonoBehaviour mb in Live()) if (mb.started) mb.Call("OnGUI");
            Input.tapped = false;
            Input.keyDown = KeyCode.None;
            for (int i = 0; i < destroyQueue.Count; i++)
            {
                KeyValuePair<Object, float> d = destroyQueue[i];
                if (d.Value > 0f) { destroyQueue[i] = new KeyValuePair<Object, float>(d.Key, d.Value - deltaTime); continue; }
                destroyQueue.RemoveAt(i--);
                var component = d.Key as Component;
                if (component != null && !(component is Transform)) { component.gameObject.components.Remove(component); component.destroyed = true; }
                else if (d.Key is GameObject) Remove((GameObject)d.Key);
            }
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static List<MonoBehaviour> Live()
        {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(mb => mb.enabled && mb.awoken && !mb.destroyed).ToList();
        }

        static IEnumerable<Transform> Tree(Transform t)
        {
            return new[] { t }.Concat(t.children.SelectMany(Tree));
        }

        static void Remove(GameObject go)
        {
            go.transform.parent = null;
            foreach (Transform t in Tree(go.transform).ToList())
            {
                scene.Remove(t.gameObject);
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components) c.destroyed = true;
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            if (building) return;
            foreach (Transform t in Tree(go.transform).Where(t => t.gameObject.activeInHierarchy).ToList())
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) mb.Awake();
        }
    }
}
