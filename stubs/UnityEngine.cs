// Stand-in for the game engine's own types (UnityEngine), which are not in the repository and
// cannot be had here: objects and components, coroutines, time, saved prefs, audio, animator,
// materials and the phone's calls. There is no renderer, sound device, movie player, browser or
// Java VM: what would reach one prints its call as a console line. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// This stub removes a GameObject and its children at once and ignores any other object,
        /// such as a component. Unity destroys components too and waits until after the current
        /// frame's updates.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
                Engine.Remove(gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject gameObject)
                gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            // Here every object's transform is a RectTransform, while Unity gives an object made
            // with new GameObject a plain Transform.
            AddComponent<RectTransform>();
            Engine.objects.Add(this);
        }

        /// <summary>
        /// This stub accepts any string as a tag, while Unity throws when the tag is not defined in
        /// the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy =>
            !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            if (value)
            {
                activeSelf = true;
                Engine.Enable(this);
            }
            else
            {
                // As in Unity, deactivating stops the scripts' coroutines. Unlike Unity, this stub
                // sends the scripts no OnDisable message.
                Engine.Disable(this);
                activeSelf = false;
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() =>
            Engine.Tree(this).Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, adding a script to an active object calls neither Awake nor OnEnable here.
        /// Scripts wake only after a scene build or when their object is activated, and until then
        /// they never get Start or Update.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool live;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);

        public void StopCoroutine(IEnumerator routine) =>
            Engine.coroutines.RemoveAll(c => c.owner == this && c.routine == routine);

        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);

        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Transform parent { get; set; }
        public Vector3 eulerAngles { get; set; }

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        // Empty while it stands at the origin unturned, so that `look` leaves it out.
        public override string ToString() => string.Join(" ",
            anchoredPosition == default ? "" : $"at ({anchoredPosition.x}, {anchoredPosition.y})",
            eulerAngles == default ? "" : $"turned ({eulerAngles.x}, {eulerAngles.y}, {eulerAngles.z})").Trim();
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
    }

    public record struct Color32(byte r, byte g, byte b, byte a);

    public static class Time
    {
        public static float time => (float)Engine.now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    /// <summary>The saved game: key=value lines in PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values reach this file only through Save. Unity also writes its saved values when the
        /// application quits, which this stub does not.
        /// </summary>
        const string Path = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(Path)
            ? File.ReadAllLines(Path).Where(l => l.Contains('=')).Select(l => l.Split('=', 2))
                .GroupBy(p => p[0].Trim()).ToDictionary(g => g.Key, g => g.Last()[1].Trim())
            : new Dictionary<string, string>();

        public static int GetInt(string key) =>
            Values.TryGetValue(key, out var text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;

        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static float GetFloat(string key) =>
            Values.TryGetValue(key, out var text) && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : 0;

        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save() => File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll() => values = new Dictionary<string, string>();
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>No sound device here: PlayOneShot plays nothing.</summary>
    public class AudioSource : Component
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool enabled { get; set; } = true;

        public void PlayOneShot(AudioClip clip)
        {
        }

        public override string ToString() => $"AudioSource volume {volume}" + (clip == null ? "" : $" clip {clip.name}") + (enabled ? "" : " (disabled)");
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && (bool)value;

        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;

        public override string ToString() => "Animator" + string.Concat(parameters.Select(p => $" {p.Key}={p.Value}"));
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) => floats[name] = value;

        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; } = new Material();
    }

    public static class Application
    {
        /// <summary>Raised by Quit; the host ends its run on it.</summary>
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine($"Application.OpenURL({url})");

        public static void Quit()
        {
            Console.WriteLine("Application.Quit()");
            quitting?.Invoke();
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput
    }

    public enum FullScreenMovieScalingMode
    {
        Fill
    }

    public static class Handheld
    {
        /// <summary>
        /// This stub prints the call and returns at once, while Unity on a device pauses the game
        /// until the movie ends or is cancelled by input.
        /// </summary>
        public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) =>
            Console.WriteLine($"Handheld.PlayFullScreenMovie({path}, {controlMode}, {scalingMode})");
    }

    /// <summary>No Java VM here: each call prints Class.method(args); a string field gives its own
    /// name and a call or field typed AndroidJavaObject gives a new object named after it.</summary>
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) =>
            Console.WriteLine($"{className}.{methodName}({string.Join(", ", args)})");

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>(methodName);
        }

        protected static T Result<T>(string name) =>
            (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject(name));

        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        public T GetStatic<T>(string fieldName) => Result<T>(fieldName);

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
    }

    public class Collider : Component
    {
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal int frame;
        internal double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public sealed class AsyncOperation
    {
        internal int scene;

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
