// Stand-in for the Unity engine's services (UnityEngine.Time, Random, Debug, Application,
// PlayerPrefs, Resources, Input, Camera, AudioSource, SpriteRenderer, LineRenderer and the asset
// placeholders): plain behaviour, only the members the game calls plus what the host sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        /// <summary>
        /// Unity's Random.value can return 1.0; this stub's NextDouble gives values from 0 up to,
        /// but never reaching, 1.
        /// </summary>
        public static float value => (float)s_random.NextDouble();

        /// <summary>The upper bound is excluded.</summary>
        public static int Range(int min, int max) => s_random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error: " + message);
        }

        /// <summary>The editor's scene view draws the line; the player draws nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>Set by the host; nothing is reachable unless it says so.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;

        /// <summary>Raised by Quit; the host ends the player on it.</summary>
        public static event Action quitting;

        /// <summary>
        /// Unity opens the address in a browser; this stub only prints it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            quitting?.Invoke();
        }

        internal static void Reset()
        {
            internetReachability = NetworkReachability.NotReachable;
            quitting = null;
        }
    }

    /// <summary>
    /// Kept in the file that the AIRHOCKEY_PREFS environment variable names, by default
    /// ~/.airhockey/prefs.json; Save writes it.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, JsonElement> s_values;

        private static string FilePath => Environment.GetEnvironmentVariable("AIRHOCKEY_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".airhockey", "prefs.json");

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                }
                return s_values;
            }
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out JsonElement value) && value.ValueKind == JsonValueKind.String ? value.GetString() : "";
        }

        public static void SetString(string key, string value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    /// <summary>Prefabs that the host registers by path; a registered prefab never runs.</summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

        public static void Register(string path, GameObject prefab)
        {
            prefab.transform.Attach(null);
            Engine.s_roots.Remove(prefab);
            prefab.m_isPrefab = true;
            s_prefabs[path] = prefab;
        }

        public static Object Load(string path) => s_prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The host sets the input; buttons and keys are down for one frame.</summary>
    public static class Input
    {
        private static bool s_buttonDown;
        private static bool s_buttonUp;
        private static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
        private static readonly List<Touch> s_touches = new List<Touch>();

        public static Vector3 mousePosition { get; set; }
        public static bool touchSupported { get; set; }
        public static int touchCount => s_touches.Count;

        /// <summary>
        /// The button argument is ignored, so every button reads as the one press or release the
        /// host set, while Unity tracks each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => s_buttonDown;
        public static bool GetMouseButtonUp(int button) => s_buttonUp;
        public static bool GetKeyDown(KeyCode key) => s_keys.Contains(key);
        public static Touch GetTouch(int index) => s_touches[index];

        public static void PressMouseButton()
        {
            s_buttonDown = true;
        }

        public static void ReleaseMouseButton()
        {
            s_buttonUp = true;
        }

        public static void PressKey(KeyCode key)
        {
            s_keys.Add(key);
        }

        /// <summary>A new finger begins; a known one moves.</summary>
        public static void SetTouch(int fingerId, Vector2 position)
        {
            int index = s_touches.FindIndex(t => t.fingerId == fingerId);
            Touch touch = new Touch { fingerId = fingerId, position = position, phase = index < 0 ? TouchPhase.Began : TouchPhase.Moved };
            if (index < 0)
            {
                s_touches.Add(touch);
            }
            else
            {
                s_touches[index] = touch;
            }
        }

        public static void LiftTouch(int fingerId)
        {
            int index = s_touches.FindIndex(t => t.fingerId == fingerId);
            if (index >= 0)
            {
                s_touches[index] = new Touch { fingerId = fingerId, position = s_touches[index].position, phase = TouchPhase.Ended };
            }
        }

        internal static void EndFrame()
        {
            s_buttonDown = false;
            s_buttonUp = false;
            s_keys.Clear();
            s_touches.RemoveAll(t => t.phase == TouchPhase.Ended);
            for (int i = 0; i < s_touches.Count; i++)
            {
                s_touches[i] = new Touch { fingerId = s_touches[i].fingerId, position = s_touches[i].position, phase = TouchPhase.Stationary };
            }
        }

        internal static void Reset()
        {
            EndFrame();
            s_touches.Clear();
            mousePosition = Vector3.zero;
            touchSupported = false;
        }
    }

    /// <summary>Orthographic: one world unit per screen pixel, the world origin at the screen centre.</summary>
    public class Camera : Behaviour
    {
        public int pixelWidth = 720;
        public int pixelHeight = 1080;

        public Camera()
        {
            // Unity's Camera.main is the first enabled camera tagged MainCamera; this stub takes
            // the first camera constructed, with no tag check.
            if (!main)
            {
                main = this;
            }
        }

        public static Camera main { get; internal set; }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(position.x - pixelWidth / 2f + transform.position.x, position.y - pixelHeight / 2f + transform.position.y, position.z);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>A blank placeholder that has only its name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>A blank placeholder that has only its name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying;

        /// <summary>
        /// In Unity, isPlaying clears when playback ends; here Play sets it, nothing clears it, and
        /// no sound is produced.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>
        /// Unity plays the clip scaled by volumeScale; this stub ignores volumeScale and only
        /// prints the clip's name unless muted.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (!mute)
            {
                Console.WriteLine("sound: " + clip.name);
            }
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Behaviour
    {
        private Vector3[] m_positions = new Vector3[0];

        public int positionCount => m_positions.Length;
        public float startWidth { get; private set; }
        public float endWidth { get; private set; }

        public void SetVertexCount(int count)
        {
            Array.Resize(ref m_positions, count);
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetPosition(int index, Vector3 position)
        {
            m_positions[index] = position;
        }

        public Vector3 GetPosition(int index) => m_positions[index];
    }
}
