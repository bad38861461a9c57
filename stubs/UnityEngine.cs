// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): the
// members the game calls, and the engine's own part in Engine. No renderer, no physics.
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
        internal bool destroyed;

        public static implicit operator bool(Object exists) => exists != null && !exists.destroyed;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();

        public bool activeSelf { get; private set; } = true;
        /// <summary>
        /// Unity creates every GameObject with a Transform; this stub adds one only on first
        /// access.
        /// </summary>
        public Transform transform => GetComponent<Transform>() ?? AddComponent<Transform>();

        /// <summary>
        /// Unity calls Awake as soon as a MonoBehaviour is added to an active object; here Awake
        /// waits for Engine.Load.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes; unlike in Unity, Engine still sends Update to inactive objects.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public void SendMessage(string methodName)
        {
            foreach (var component in components)
            {
                component.GetType().GetMethod(methodName, Engine.Methods)?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(string methodName)
        {
            var routine = (IEnumerator)GetType().GetMethod(methodName, Engine.Methods).Invoke(this, null);
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, methodName, routine));
            }
        }

        public void StopCoroutine(string methodName) => Engine.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
    }

    // What Unity does by itself: a scene's Awake and Start, then frames of Update and coroutines.
    public static class Engine
    {
        internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<(MonoBehaviour owner, string name, IEnumerator routine)> coroutines = new();
        static List<GameObject> scene = new();

        public static void Load(List<GameObject> objects)
        {
            scene.ForEach(o => o.components.ForEach(c => c.destroyed = true));
            coroutines.Clear();
            scene = objects;
            Send("Awake");
            Send("Start");
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds;
            Time.realtimeSinceStartup += seconds;
            Send("Update");
            foreach (var coroutine in coroutines.ToList())
            {
                var waiting = coroutine.routine.Current is WaitForSecondsRealtime wait && Time.realtimeSinceStartup < wait.until;
                if (!waiting && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }

        static void Send(string message) => scene.ForEach(o => o.SendMessage(message));
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float until;

        public WaitForSecondsRealtime(float time) => until = Time.realtimeSinceStartup + time;
    }

    public class Transform : Component
    {
        /// <summary>
        /// Unlike in Unity, position and localPosition are separate fields that never affect each
        /// other.
        /// </summary>
        public Vector3 position;
        public Vector3 localPosition;
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public struct Rect
    {
        public float height;
    }

    public struct Vector3
    {
        public float x, y, z;

        public static float Distance(Vector3 a, Vector3 b) => System.Numerics.Vector3.Distance(new(a.x, a.y, a.z), new(b.x, b.y, b.z));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class CanvasGroup : Behaviour
    {
        float value = 1;

        public float alpha { get => value; set => this.value = Math.Clamp(value, 0, 1); }
    }

    /// <summary>
    /// Unity uses platform storage; this stub keeps key=value lines in a file in the working
    /// directory.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new();

        static void Write(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) => Read().TryGetValue(key, out var value) ? int.Parse(value) : defaultValue;

        public static void SetInt(string key, int value) => Write(key, value.ToString());

        public static string GetString(string key) => Read().GetValueOrDefault(key, "");

        public static void SetString(string key, string value) => Write(key, value);

        public static void DeleteAll() => File.Delete(FileName);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        /// <summary>
        /// Unity clamps value between minValue and maxValue; here it is a plain field.
        /// </summary>
        public float value;
        public float maxValue;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        /// <summary>
        /// Unlike in Unity, no objects are unloaded or loaded; the scene is only logged and
        /// recorded.
        /// </summary>
        public static void LoadScene(int buildIndex)
        {
            Debug.Log("LoadScene " + buildIndex);
            active = new Scene { buildIndex = buildIndex };
        }

        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            active = new Scene { name = sceneName };
        }

        public static Scene GetActiveScene() => active;
    }
}
