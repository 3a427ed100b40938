// Stands in for the engine's JsonUtility: FromJson fills the public fields of a class or struct
// (and of nested ones) from a JSON object; numbers also fill bools (0 = false), as the Java side
// sends them.
using System;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            return (T)Read(typeof(T), doc.RootElement);
        }

        static object Read(Type t, JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    object o = Activator.CreateInstance(t);
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        FieldInfo f = t.GetField(p.Name, BindingFlags.Public | BindingFlags.Instance);
                        f?.SetValue(o, Read(f.FieldType, p.Value));
                    }
                    return o;
                case JsonValueKind.String: return t == typeof(string) ? e.GetString() : Convert.ChangeType(e.GetString(), t);
                case JsonValueKind.Number:
                    if (t == typeof(bool)) return e.GetDouble() != 0;
                    if (t.IsEnum) return Enum.ToObject(t, e.GetInt64());
                    return Convert.ChangeType(e.GetDouble(), t);
                case JsonValueKind.True: case JsonValueKind.False: return e.GetBoolean();
                default: return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
        }
    }
}
