/*
 * Stand-in for the Easy Save 3 library (ES3, ES3Settings): a key -> value store kept as one JSON
 * object per file (LitJson). Relative paths are under Application.persistentDataPath; a file that
 * is not a JSON object makes Load and Save throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

public class ES3Settings
{
    public string path = "SaveFile.es3";

    public ES3Settings() { }

    /// <summary>A copy of settings that points at path.</summary>
    public ES3Settings(string path, ES3Settings settings)
    {
        this.path = path;
    }

    internal string FullPath => Path.Combine(Application.persistentDataPath, path);
}

public static class ES3
{
    public static void Save<T>(string key, T value, string filePath, ES3Settings settings) =>
        Save(key, value, new ES3Settings(filePath, settings));

    /// <summary>The flag changes nothing here: every save is written to the file at once.</summary>
    public static void Save<T>(string key, T value, ES3Settings settings, bool force = false)
    {
        string file = settings.FullPath;
        JsonData root = File.Exists(file) ? Read(file) : JsonMapper.ToObject("{}");
        root[key] = JsonMapper.ToObject(JsonMapper.ToJson(new[] { value }))[0]; // wrapped: LitJson writes no bare numbers
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, root.ToJson());
    }

    public static T Load<T>(string key, string filePath, ES3Settings settings)
    {
        string file = new ES3Settings(filePath, settings).FullPath;
        JsonData root = Read(file);
        if (!root.ContainsKey(key))
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in " + file);
        var wrap = new JsonData();
        wrap.Add(root[key]);
        return JsonMapper.ToObject<T[]>(wrap.ToJson())[0];
    }

    public static bool FileExists(string filePath, ES3Settings settings) =>
        File.Exists(new ES3Settings(filePath, settings).FullPath);

    public static void DeleteFile(string filePath)
    {
        string file = new ES3Settings(filePath, null).FullPath;
        if (File.Exists(file)) File.Delete(file);
    }

    static JsonData Read(string file)
    {
        JsonData root = JsonMapper.ToObject(File.ReadAllText(file));
        if (root == null || !root.IsObject)
            throw new FormatException("Save file " + file + " does not hold a JSON object");
        return root;
    }
}
