// A stand-in for the Unity engine: what the scripts of Angry Plane call, doing its plain work.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public record struct Vector2(float x, float y)
    {
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public record struct Color(float r, float g, float b, float a);

    public class Object
    {
        public string name;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = ((GameObject)original).Copy(original.name + "(Clone)", null);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>
        /// Removes the object and its children at once; Unity waits until the end of the current
        /// frame, and also accepts components.
        /// </summary>
        public static void Destroy(Object obj) => ((GameObject)obj).Remove();

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Component
            => GameObject.live.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new();
        readonly List<Component> components = new();
        public bool activeSelf = true;
        public Transform transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            live.Add(this);
            transform = (Transform)AddComponent(typeof(Transform));
            Array.ForEach(components, type => AddComponent(type));
        }

        public bool activeInHierarchy => activeSelf && live.Contains(this) && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        List<GameObject> children => live.Where(g => g.transform.parent == transform).ToList();

        public static GameObject Find(string name) => live.Find(g => g.name == name && g.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        internal GameObject Copy(string name, Transform parent)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf };
            copy.components.Clear();
            copy.components.AddRange(components.Select(component => component.CopyTo(copy)));
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.parent = parent;
            children.ForEach(child => child.Copy(child.name, copy.transform));
            return copy;
        }

        internal void Remove()
        {
            children.ForEach(child => child.Remove());
            live.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Only offsets by the parent's position; Unity's position also applies the parent's
            // rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class AudioSource : Component
    {
        public static readonly List<string> played = new();

        /// <summary>
        /// Records the object's name instead of playing sound.
        /// </summary>
        public void Play() => played.Add(gameObject.name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Keeps only ints in a key=value text file read once at startup, not Unity's platform
        /// storage.
        /// </summary>
        public const string path = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> ints = File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static bool HasKey(string key) => ints.ContainsKey(key);

        public static void DeleteAll() => ints.Clear();

        public static void Save() => File.WriteAllLines(path, ints.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Random
    {
        static readonly System.Random random = new();

        /// <summary>
        /// max is never returned here; Unity's float Range includes it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { D }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = { };
        public static readonly List<int> mouseButtonsDown = new();
        public static readonly List<KeyCode> keysDown = new();

        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Application
    {
        public static readonly List<string> openedURLs = new();

        /// <summary>
        /// Records the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => openedURLs.Add(url);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static string sceneToLoad;

        public static void LoadScene(string sceneName) => sceneToLoad = sceneName;
    }
}
