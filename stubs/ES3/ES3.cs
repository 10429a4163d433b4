// Stand-in for Easy Save 3's ES3: values saved by key in a JSON file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// A file holds one JSON object mapping each key to its value (System.Text.Json, public fields included;
/// enums as numbers). A relative path is taken under Application.persistentDataPath.
/// </summary>
public static class ES3
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    public static void Save<T>(string key, T value, string filePath)
    {
        string path = FullPath(filePath);
        JsonObject file = Read(path);
        file[key] = JsonSerializer.SerializeToNode(value, options);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, file.ToJsonString());
    }

    /// <summary>Throws KeyNotFoundException when the key is not in the file, as Easy Save does.</summary>
    public static T Load<T>(string key, string filePath)
    {
        JsonObject file = Read(FullPath(filePath));
        if (!file.TryGetPropertyValue(key, out JsonNode node))
        {
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + filePath + "\".");
        }
        return node.Deserialize<T>(options);
    }

    public static bool KeyExists(string key, string filePath)
    {
        return Read(FullPath(filePath)).ContainsKey(key);
    }

    private static string FullPath(string filePath)
    {
        return Path.Combine(Application.persistentDataPath, filePath);
    }

    private static JsonObject Read(string path)
    {
        if (!File.Exists(path))
        {
            return new JsonObject();
        }
        return JsonNode.Parse(File.ReadAllText(path)).AsObject();
    }
}
