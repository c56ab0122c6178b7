// Stand-in for the Unity engine: resources, JSON, player preferences, the application and its log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>Blank placeholder: no art ships.</summary>
    public sealed class Sprite : Object
    {
        internal Sprite()
        {
        }
    }

    /// <summary>Blank placeholder: no sound ships.</summary>
    public sealed class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    public static class Resources
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter(), new NameConverter<Sprite>(), new NameConverter<AudioClip>() },
        };

        private static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>A ScriptableObject from Resources/path.json, named after the file; a Sprite or AudioClip is a placeholder of that name; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string name = Path.GetFileName(path);
            // A Sprite or AudioClip is never null here, even for a path with no asset, unlike
            // Unity, which returns null.
            if (typeof(T) == typeof(Sprite) || typeof(T) == typeof(AudioClip))
                return NameConverter<T>.Placeholder(name);
            string file = Path.Combine(Folder, path + ".json");
            if (!File.Exists(file))
                return null;
            T asset = JsonSerializer.Deserialize<T>(File.ReadAllText(file), options);
            asset.name = name;
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Folder, path);
            if (!Directory.Exists(folder))
                return new T[0];
            return Directory.GetFiles(folder, "*.json").OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => Load<T>(Path.Combine(path, Path.GetFileNameWithoutExtension(file)))).ToArray();
        }

        /// <summary>An asset such as a Sprite is written as its name.</summary>
        private sealed class NameConverter<T> : JsonConverter<T> where T : Object
        {
            internal static T Placeholder(string name)
            {
                var placeholder = (T)Activator.CreateInstance(typeof(T), true);
                placeholder.name = name;
                return placeholder;
            }

            public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return reader.TokenType == JsonTokenType.Null ? null : Placeholder(reader.GetString());
            }

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) => writer.WriteStringValue(value.name);
        }
    }

    /// <summary>Public fields only; like Unity's, a null array or string is written empty.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Non-public fields are never written or read here, because IncludeFields covers public
        /// fields only. Unity also handles private fields marked SerializeField.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        private static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            foreach (JsonPropertyInfo property in info.Properties.Where(property => property.AttributeProvider is PropertyInfo).ToList())
                info.Properties.Remove(property);
            foreach (JsonPropertyInfo property in info.Properties)
            {
                Type type = property.PropertyType;
                if (type != typeof(string) && !type.IsArray)
                    continue;
                object empty = type == typeof(string) ? "" : Array.CreateInstance(type.GetElementType(), 0);
                Func<object, object> get = property.Get;
                property.Get = owner => get(owner) ?? empty;
            }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>Kept in a file under Application.persistentDataPath, so it lasts between runs.</summary>
    public static class PlayerPrefs
    {
        private static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Read()
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static string GetString(string key) => Read().TryGetValue(key, out string value) ? value : "";

        /// <summary>
        /// Each call rewrites the file at once, unlike Unity, which holds changes in memory until
        /// they are saved.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
        }
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public static class Application
    {
        /// <summary>Names the folder for saved data instead of the default under the user's home.</summary>
        public const string DataPathVariable = "GAME_DATA_PATH";

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static event Action quitting;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DataPathVariable);
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only the quitting event is raised and the process keeps running, unlike a Unity player,
        /// which then closes.
        /// </summary>
        public static void Quit() => quitting?.Invoke();

        internal static void Log(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString(), "", LogType.Log);

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }
    }
}
