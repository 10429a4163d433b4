// Stand-in for Unity's engine services: Time (virtual), Random (seedable), Debug, Application (Quit
// is only recorded), Screen (no window: it keeps the resolution and full-screen flag asked for),
// Input (keys the host presses) and JsonUtility (public and [SerializeField] fields, lists, nested classes, enums as numbers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A fixed sixtieth of a second every frame. Unity measures how long the last frame
        /// actually took.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        /// <summary>Counted from whole frames, so that it does not drift.</summary>
        public static float time => (float)(frameCount / 60.0);
        public static int frameCount { get; internal set; }
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 0, so a run that keeps this generator draws the same numbers each time.
        /// Unity seeds itself differently at each start-up.
        /// </summary>
        internal static System.Random rng = new System.Random(0);

        public static float value => (float)rng.NextDouble();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : rng.Next(minInclusive, maxExclusive);
        /// <summary>
        /// NextDouble is always below 1, so maxInclusive itself is never returned. Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
    }

    /// <summary>Log keeps nothing; errors are written to standard error.</summary>
    public static class Debug
    {
        /// <summary>
        /// Drops the message. Unity writes it to the console and the log.
        /// </summary>
        public static void Log(object message)
        {
        }

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    /// <summary>
    /// The members are numbered 0 to 3 here, not with Unity's values, so a stored number does not
    /// match Unity's.
    /// </summary>
    public enum SystemLanguage
    {
        Chinese,
        English,
        Japanese,
        ChineseSimplified,
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "game-saves");
        /// <summary>
        /// A fixed string here. In Unity it comes from the project's player settings.
        /// </summary>
        public static string version => "1.0.0";
        public static SystemLanguage systemLanguage { get; internal set; } = SystemLanguage.English;

        /// <summary>No window to close: it only records the ask, which Host.QuitAsked reads.</summary>
        public static void Quit() => quitAsked = true;

        internal static bool quitAsked;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Screen.fullScreen = fullscreen;
        }
    }

    public enum KeyCode
    {
        Return = 13,
        Space = 32,
        D = 100,
        F = 102,
        Mouse0 = 323,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static bool KeyDownThisFrame(KeyCode key) => down.Contains(key);

        internal static bool MouseDownThisFrame => down.Contains(KeyCode.Mouse0);

        /// <summary>Step 2 of a frame: what the host pressed becomes visible for this frame.</summary>
        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            return ToNode(obj, obj.GetType()).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            return FromNode(JsonNode.Parse(json), type);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                chain.Insert(0, t);
            }
            foreach (var t in chain)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly)
                    {
                        yield return f;
                    }
                }
            }
        }

        private static JsonNode ToNode(object value, Type type)
        {
            if (value == null)
            {
                return IsList(type) ? new JsonArray() : type == typeof(string) ? JsonValue.Create("") : IsClass(type) ? ToNode(NewObject(type), type) : null;
            }
            type = value.GetType();
            if (type.IsEnum)
            {
                return JsonValue.Create(Convert.ToInt64(value));
            }
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal))
            {
                return JsonSerializer.SerializeToNode(value, value.GetType());
            }
            // References to Unity objects are written as null. Unity writes their instance ID.
            if (value is Object)
            {
                return null;
            }
            if (IsList(type))
            {
                var array = new JsonArray();
                foreach (var item in (IEnumerable)value)
                {
                    array.Add(ToNode(item, ElementType(type)));
                }
                return array;
            }
            var obj = new JsonObject();
            foreach (var f in SerializedFields(type))
            {
                obj[f.Name] = ToNode(f.GetValue(value), f.FieldType);
            }
            return obj;
        }

        private static object FromNode(JsonNode node, Type type)
        {
            if (node == null)
            {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, node.GetValue<long>());
            }
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal))
            {
                return node.Deserialize(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            if (IsList(type))
            {
                var element = ElementType(type);
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
                foreach (var item in node.AsArray())
                {
                    list.Add(FromNode(item, element));
                }
                if (type.IsArray)
                {
                    var array = Array.CreateInstance(element, list.Count);
                    list.CopyTo(array, 0);
                    return array;
                }
                return list;
            }
            var result = NewObject(type);
            var obj = node.AsObject();
            foreach (var f in SerializedFields(type))
            {
                if (obj.TryGetPropertyValue(f.Name, out var child))
                {
                    f.SetValue(result, FromNode(child, f.FieldType));
                }
            }
            return result;
        }

        // Like Unity, a class without a parameterless constructor is made without running one.
        private static object NewObject(Type type) => type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);

        private static bool IsList(Type type) => type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));

        private static bool IsClass(Type type) => type.IsClass && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false);

        private static Type ElementType(Type type) => type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
    }
}
