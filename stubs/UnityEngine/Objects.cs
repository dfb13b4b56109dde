// Stand-in for the game engine's scene graph (the engine is not rebuilt here): objects, their
// components and transforms, cloning, destroying, and the script life of MonoBehaviours, driven
// by the frames that EnginePlayer runs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = source.CloneTree(null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.rotation = rotation;
            clone.transform.position = position;
            foreach (Component c in map.Values.OfType<Component>()) c.Remap(map);
            EnginePlayer.AwakeTree(clone);
            return map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        /// <summary>Takes the object (a game object with its children, or one component) away at
        /// the end of this frame, or after t seconds.</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null) EnginePlayer.destroyQueue.Add(new KeyValuePair<Object, float>(obj, t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            // This marks the root of the target's hierarchy, so passing a child keeps its whole
            // tree. Unity instead acts only on root objects and logs a warning for a child.
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return this == o as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keptOnLoad;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            EnginePlayer.scene.Add(this);
            foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            // Deactivating only clears the flag and calls no script method. Unity calls OnDisable
            // on the object's scripts.
            active = value;
            if (value && activeInHierarchy) EnginePlayer.AwakeTree(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            var mb = c as MonoBehaviour;
            if (mb != null && activeInHierarchy && !EnginePlayer.building) mb.Awake();
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>Calls the named method, public or not, on each script of this object: with the
        /// value when the method takes one parameter, without it when it takes none.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            // The object's own active state is not checked, so an inactive object still receives
            // the message. Unity sends no messages to inactive objects.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo m = MonoBehaviour.FindMethod(mb.GetType(), methodName);
                if (m == null) continue;
                received = true;
                m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The active object of that name, or found by path: "a/b" under any "a",
        /// "/a/b" from the root "a".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            IEnumerable<GameObject> found = EnginePlayer.scene.Where(go => go.name == parts[0]);
            if (name.StartsWith("/")) found = found.Where(go => go.transform.parent == null);
            foreach (string part in parts.Skip(1))
                found = found.SelectMany(go => go.transform.children).Select(t => t.gameObject).Where(go => go.name == part);
            return found.FirstOrDefault(go => go.activeInHierarchy);
        }

        internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(name, transform.GetType()) { active = active, tag = tag };
            map[this] = clone;
            map[transform] = clone.transform;
            transform.CopyTo(clone.transform);
            clone.transform.parent = parent;
            foreach (Component c in components.Skip(1))
            {
                Component copy = c.Clone();
                clone.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.CloneTree(clone.transform, map);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        /// <summary>After a clone, references to objects of the cloned tree point into the copy.</summary>
        internal void Remap(Dictionary<Object, Object> map)
        {
            for (Type t = GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(this) as Object;
                    if (!ReferenceEquals(value, null) && map.ContainsKey(value)) f.SetValue(this, map[value]);
                }
        }
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Quaternion worldRotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;

        /// <summary>World position; the children move with it.</summary>
        public Vector3 position
        {
            get { return worldPosition; }
            set
            {
                Vector3 delta = value - worldPosition;
                worldPosition = value;
                foreach (Transform child in children) child.position += delta;
            }
        }

        public Quaternion rotation
        {
            get { return worldRotation; }
            // Only this transform's rotation changes: its children neither turn nor move around
            // it. In Unity, children follow their parent's rotation.
            set
            {
                float n = value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w;
                worldRotation = n < 1e-6f ? Quaternion.identity : value;
            }
        }

        public Vector3 eulerAngles
        {
            get { return worldRotation.eulerAngles; }
            set { worldRotation = Quaternion.Euler(value); }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public Vector3 forward { get { return worldRotation * Vector3.forward; } }
        public Vector3 up { get { return worldRotation * Vector3.up; } }
        public Vector3 right { get { return worldRotation * Vector3.right; } }

        public Vector3 lossyScale
        {
            get
            {
                // The scales multiply axis by axis and ignore rotation. Under a rotated,
                // non-uniformly scaled parent, this can differ from Unity's lossyScale.
                Vector3 p = parentTransform == null ? Vector3.one : parentTransform.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            // As with the rotation setter, the children keep their rotation and position. Unity
            // turns and moves them with this transform.
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            worldRotation = relativeTo == Space.World ? turn * worldRotation : worldRotation * turn;
        }

        internal void CopyTo(Transform t)
        {
            t.worldPosition = worldPosition;
            t.worldRotation = worldRotation;
            t.localScale = localScale;
        }

        /// <summary>The world-aligned box around a local box of that size centred on this transform.</summary>
        internal Bounds BoundsOf(Vector3 size)
        {
            Vector3 s = lossyScale;
            Vector3 half = new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f;
            Vector3 ax = right * half.x, ay = up * half.y, az = forward * half.z;
            Vector3 ext = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(worldPosition, ext * 2);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awoken, started;

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            return m;
        }

        internal void Call(string method)
        {
            MethodInfo m = FindMethod(GetType(), method);
            if (m != null && m.GetParameters().Length == 0) m.Invoke(this, null);
        }

        internal void Awake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        internal override Component Clone()
        {
            var c = (MonoBehaviour)base.Clone();
            c.awoken = c.started = false;
            return c;
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Material
    {
        public string name;
        public Color color = Color.white;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;
    }

    /// <summary>Draws nothing: it holds the placeholder art's material and its box is the
    /// transform's unit cube.</summary>
    public class Renderer : Component
    {
        public Material material = new Material();
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        public Bounds bounds { get { return transform.BoundsOf(Vector3.one); } }

        internal override Component Clone()
        {
            var r = (Renderer)base.Clone();
            r.material = new Material { name = material.name, color = material.color, mainTextureScale = material.mainTextureScale, mainTextureOffset = material.mainTextureOffset };
            return r;
        }
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] points = new Vector3[0];
        public int positionCount { get { return points.Length; } set { System.Array.Resize(ref points, value); } }
        public void SetPositions(Vector3[] positions) { System.Array.Copy(positions, points, points.Length); }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// A collider of any type other than BoxCollider is tested as a zero-size box at the
        /// transform's position, whatever shape Unity would give it.
        /// </summary>
        internal virtual Bounds WorldBounds { get { return transform.BoundsOf(Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Bounds WorldBounds { get { return transform.BoundsOf(size); } }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class ParticleSystem : Component
    {
        public float startLifetime = 5f;
    }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public int fontSize = 14;
    }
}
