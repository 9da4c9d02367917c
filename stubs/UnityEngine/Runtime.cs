// Stand-in for the Unity engine: time, input, logging, application settings, scenes, Resources and
// the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
    }

    public static class Input
    {
        internal static readonly List<Touch> _next = new List<Touch>();
        internal static readonly HashSet<KeyCode> _nextKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();
        internal static Touch[] _touches = new Touch[0];

        internal static void BeginFrame()
        {
            _touches = _next.ToArray();
            _next.Clear();
            _keys.Clear();
            _keys.UnionWith(_nextKeys);
            _nextKeys.Clear();
        }

        public static int touchCount => _touches.Length;
        public static Touch GetTouch(int index) => _touches[index];
        public static bool GetKeyDown(KeyCode key) => _keys.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// The body is empty, so nothing is drawn. Unity draws the line in the Scene view while
        /// gizmos are rendered.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    public enum SystemLanguage
    {
        English = 10,
        Japanese = 22,
        Unknown = 42,
    }

    public static class Application
    {
        static SystemLanguage? _language;

        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "PlayerData");

        public static SystemLanguage systemLanguage
        {
            get
            {
                if (_language == null)
                {
                    var lang = new[] { "LANGUAGE", "LC_ALL", "LC_MESSAGES", "LANG" }
                        .Select(Environment.GetEnvironmentVariable).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
                    // Only a language tag starting with ja gives Japanese, and anything else,
                    // including no variable at all, gives English. Unity reports the device
                    // language, or Unknown when it cannot tell, and does not let scripts set it.
                    _language = lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
                }
                return _language.Value;
            }
            set { _language = value; }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed values unless assigned. Unity reports the size of the actual screen or
        /// window.
        /// </summary>
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public struct LayerMask
    {
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                return Engine.LoadPrefab(path) as T;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(typeof(T)))
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".asset");
                return File.Exists(file) ? (T)ReadAsset(typeof(T), file) : null;
            }
            // Unity returns null when no asset exists at the path. This stub instead builds a new
            // instance named after the path for any type other than GameObject and
            // ScriptableObject types, so the result is never null for those types.
            var placeholder = (T)Activator.CreateInstance(typeof(T), true);
            placeholder.name = path;
            return placeholder;
        }

        static object ReadAsset(Type type, string file)
        {
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            asset.name = Path.GetFileNameWithoutExtension(file);
            foreach (var line in File.ReadAllLines(file))
            {
                int colon = line.IndexOf(':');
                var field = colon > 0 ? type.GetField(line.Substring(0, colon).Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
                if (field == null)
                {
                    continue;
                }
                var text = line.Substring(colon + 1).Trim();
                var ft = field.FieldType;
                object value;
                if (ft.IsEnum)
                {
                    value = Enum.Parse(ft, text);
                }
                else if (ft == typeof(bool))
                {
                    value = text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                }
                else
                {
                    value = Convert.ChangeType(text, ft, CultureInfo.InvariantCulture);
                }
                field.SetValue(asset, value);
            }
            return asset;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> _values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (var line in File.ReadAllLines(FilePath))
                        {
                            var parts = line.Split('\t');
                            if (parts.Length == 3)
                            {
                                var text = Uri.UnescapeDataString(parts[2]);
                                _values[Uri.UnescapeDataString(parts[1])] = parts[0] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                                    : parts[0] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
                            }
                        }
                    }
                }
                return _values;
            }
        }

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        internal static void Forget() => _values = null;

        static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p =>
                (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(p.Key) + "\t"
                + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }
    }

    public class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// The min and max arguments are dropped, while Unity keeps them in the attribute's min and
        /// max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static Scene GetActiveScene() => new Scene { name = Engine._sceneName };
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in _listeners.ToList())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
    }
}
