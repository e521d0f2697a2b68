// A plain stand-in of the Unity engine, its UI and TextMeshPro, with only the members that src/ calls.
// Engine is the stand-in's player loop: the host registers scenes, holds keys and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StbImageSharp;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static decimal time;
        public static bool quit;
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly Dictionary<IEnumerator, decimal> coroutines = new Dictionary<IEnumerator, decimal>();
        internal static string shown = "";

        /// <summary>
        /// Starts new behaviours, updates each, steps the coroutines that are due, draws, and moves the clock on.
        /// </summary>
        public static void Frame()
        {
            var behaviours = components.OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            // Update runs on every behaviour here, even when its game object is inactive, unlike
            // Unity, which skips behaviours on inactive objects.
            behaviours.ForEach(behaviour => Call(behaviour, "Update"));
            foreach (var routine in coroutines.Where(c => c.Value <= time).Select(c => c.Key).ToList())
            {
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
                else
                    coroutines[routine] = time + (decimal)((routine.Current as WaitForSeconds)?.seconds ?? 0);
            }
            string screen = string.Concat(components.OfType<UI.Graphic>().Where(g => g.gameObject.activeSelf).Select(g => " " + g));
            if (screen != shown)
                Console.WriteLine($"{time:0.0}s{shown = screen}");
            time += (decimal)Time.deltaTime;
        }

        static void Call(MonoBehaviour behaviour, string name) =>
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    public class SerializeField : Attribute { }
    public enum KeyCode { Escape }
    public struct Color { public float r, g, b, a; public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a); }
    public struct Vector2 { public float x, y; public Vector2(float x, float y) => (this.x, this.y) = (x, y); }
    public class RectTransform { public Vector2 sizeDelta; }
    public class GameObject { public bool activeSelf = true; public void SetActive(bool value) => activeSelf = value; }
    public class Component { public GameObject gameObject = new GameObject(); public Component() => Engine.components.Add(this); }
    /// <summary>
    /// StartCoroutine returns nothing in this stub, unlike Unity, which returns a Coroutine handle.
    /// </summary>
    public class MonoBehaviour : Component { internal bool started; public void StartCoroutine(IEnumerator routine) => Engine.coroutines[routine] = Engine.time; }
    public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
    /// <summary>
    /// The frame time is fixed at 0.1 seconds here, unlike Unity, where it is measured each frame.
    /// </summary>
    public static class Time { public static float deltaTime => 0.1f; }
    public static class Input { public static bool GetKey(KeyCode key) => Engine.keys.Contains(key); }
    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class Application
    {
        public static string dataPath = Environment.CurrentDirectory + "/Program_Data";
        public static void Quit() => Engine.quit = true;
    }

    public class Texture2D
    {
        public int width, height;
        public Texture2D(int width, int height) => (this.width, this.height) = (width, height);

        /// <summary>
        /// Decodes a PNG or JPG picture and takes its size, as the engine reads no other format; other bytes
        /// leave the engine's 8×8 error placeholder.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                if (!(data[0] == 0x89 && data[1] == 'P' || data[0] == 0xFF && data[1] == 0xD8))
                    throw new FormatException();
                var picture = ImageResult.FromMemory(data);
                (width, height) = (picture.Width, picture.Height);
                return true;
            }
            catch (Exception)
            {
                (width, height) = (8, 8);
                return false;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Component { public Color color; public RectTransform rectTransform = new RectTransform(); }
    public class Image : Graphic { public override string ToString() => $"overlay {Math.Clamp(color.a, 0, 1):0.00}"; }
    public class RawImage : Graphic { public override string ToString() => $"picture {rectTransform.sizeDelta.x:0}x{rectTransform.sizeDelta.y:0}"; }
    public class Toggle : Component { public bool isOn = true; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is replaced at once inside this call in this stub, unlike Unity, where
        /// LoadScene finishes on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.components.Clear();
            Engine.coroutines.Clear();
            Engine.shown = "";
            Engine.scenes[sceneName]();
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic { public string text; public override string ToString() => $"\"{text}\""; }
    public class TMP_InputField : UnityEngine.Component { public string text = ""; }
}
