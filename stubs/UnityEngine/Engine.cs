// Stand-in for Unity's engine (UnityEngine), not Unity itself: the objects, components and systems that
// Tep's scripts call, over one scene of objects. No renderer, physics engine or sound device stands behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Removes the object at once and ignores a component, unlike Unity, which destroys at the
        /// end of the frame and also destroys components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) Player.scene.Remove(gameObject);
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Player.scene.SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Player.scene.Add(this);
        }

        public static GameObject Find(string name) => Player.scene.FirstOrDefault(o => o.name == name);

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>() where T : Component =>
            Player.scene.Where(o => o.transform.IsChildOf(transform)).SelectMany(o => o.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        // Calls the method on every script of the object, private ones too, as the phone app's messages arrive.
        public void SendMessage(string methodName, object value = null)
        {
            // An object with no script that has the method is skipped silently, unlike Unity's
            // default, which logs an error for a message with no receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) Player.Invoke(script, method, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class StateMachineBehaviour : Object
    {
    }

    // Positions are world positions; a child keeps its offset from its parent when the parent moves.
    public class Transform : Component
    {
        Transform _parent;
        Vector3 _offset;

        public Vector3 position
        {
            // The parent's rotation and scale are ignored, unlike Unity.
            get => _parent == null ? _offset : _parent.position + _offset;
            set => _offset = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public Transform parent
        {
            get => _parent;
            set { var kept = position; _parent = value; position = kept; }
        }

        public bool IsChildOf(Transform other) => this == other || (_parent != null && _parent.IsChildOf(other));
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color color) => colors[name] = color;
        public Color GetColor(string name) => colors.TryGetValue(name, out var color) ? color : new Color();
    }

    public class Renderer : Behaviour
    {
        public Material material { get; set; } = new Material();
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    // There is no sound device: Play only records that the clip plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying never turns false again, unlike Unity, where it ends with the clip.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class Screen
    {
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    // An orthographic camera looking along z.
    public class Camera : Behaviour
    {
        /// <summary>
        /// Takes the first camera in the scene whatever its tag, unlike Unity, which takes the
        /// first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();

        public float orthographicSize { get; set; } = 5;

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 position) => new Ray(
            transform.position + new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel),
            new Vector3(0, 0, 1));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset { get; set; }
        public Vector2 size { get; set; } = new Vector2(1, 1);
    }

    public static class Physics2D
    {
        // Hits the box that holds origin's x and y; where several do, the last added.
        public static RaycastHit2D Raycast(Vector3 origin, Vector3 direction)
        {
            var hit = new RaycastHit2D();
            // The direction is ignored, unlike Unity, which returns the first collider along the
            // ray.
            foreach (var box in Object.FindObjectsOfType<BoxCollider2D>().Where(b => b.enabled))
            {
                Vector3 center = box.transform.position, scale = box.transform.localScale;
                if (Math.Abs(origin.x - center.x - box.offset.x * scale.x) <= box.size.x * Math.Abs(scale.x) / 2
                    && Math.Abs(origin.y - center.y - box.offset.y * scale.y) <= box.size.y * Math.Abs(scale.y) / 2)
                    hit.collider = box;
            }
            return hit;
        }
    }

    // The animator controller is a scene asset that isn't here: the host sets the state with Play.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        int state;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var value) ? value : 0;
        public void Play(string stateName) => state = StringToHash(stateName);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { shortNameHash = state };

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Vector3 gravity { get; set; }
    }

    // Set by the host: the screen is pressed or released for one frame, the phone is tilted.
    public static class Input
    {
        internal static bool pressed, released;
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static Gyroscope gyro { get; } = new Gyroscope();
        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && released;
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope { get; set; }
    }

    // Assets are the files under Resources beside the build, found by path without extension.
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
                if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length == 0) return null;
                // The asset is an empty object named after the file, holding none of the file's
                // content.
                asset = (Object)Activator.CreateInstance(systemTypeInstance);
                asset.name = Path.GetFileName(path);
                loaded[path] = asset;
            }
            return asset;
        }

        /// <summary>
        /// Does nothing and returns nothing, unlike Unity, which frees unused assets and returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // As in Unity, the scene loads on the next frame: Player.Frame then replaces the scene's objects
        // with those of the scene builder the host registered under that name.
        public static void LoadLevel(string name) => Player.loading = name;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed, settable step, unlike Unity, where it is read-only and measured each frame.
        /// </summary>
        public static float deltaTime { get; set; } = 0.02f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
