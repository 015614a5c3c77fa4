// Stand-in for the Unity engine, which can't be had here. It holds only what GameUI, the example
// and the tests call; the host (example/) builds the scene, sets each frame's length and key, and
// sends Start and Update as the engine would.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Components on inactive objects are returned too in this stub, unlike Unity, whose
        /// FindObjectOfType skips them.
        /// </summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Application.sceneObjects)
                foreach (Component component in go.components)
                    if (type.IsInstanceOfType(component))
                        return component;
            return null;
        }

        /// <summary>
        /// True for any non-null reference here, whereas Unity also gives false for destroyed
        /// objects.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return (AudioSource)gameObject.components.Find(c => c is AudioSource); } }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            Application.sceneObjects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// No Awake or OnEnable is called on the new component, unlike Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName)
        {
            Send(methodName, new object[0]);
        }

        public void SendMessage(string methodName, object value)
        {
            Send(methodName, new[] { value });
        }

        void Send(string methodName, object[] args)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (component is MonoBehaviour && method != null)
                {
                    method.Invoke(component, args);
                    received = true;
                }
            }
            // A missing receiver becomes a plain log line here, while Unity reports it as an
            // error.
            if (!received)
                Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class GUISkin : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            int value;
            ints.TryGetValue(key, out value);
            return value;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        // The frame's length before timeScale, set by the host for each frame.
        public static float unscaledDeltaTime;
        public static float deltaTime { get { return unscaledDeltaTime * timeScale; } }
    }

    public enum KeyCode
    {
        None,
        Escape
    }

    public static class Input
    {
        // The key that the host holds down in this frame.
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == keyDown;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Screen
    {
        public static bool lockCursor;
    }

    public static class Application
    {
        public static string loadedLevelName;
        // The scene that the code asked for last, for the host to load; null when none.
        public static string levelAskedFor;
        public static readonly List<GameObject> sceneObjects = new List<GameObject>();

        public static void LoadLevel(int index)
        {
            LoadLevel(index.ToString());
        }

        /// <summary>
        /// Clears the scene and records the name at once, whereas Unity loads the scene after the
        /// current frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            levelAskedFor = name;
            sceneObjects.Clear();
        }

        /// <summary>
        /// Loads at once in this stub, unlike Unity's asynchronous load.
        /// </summary>
        public static void LoadLevelAsync(int index)
        {
            LoadLevel(index);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
