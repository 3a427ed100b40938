// Reads the plain prefab and scene listings (see shared DESIGN.md): one object a line, two spaces of
// indentation per level, then component names and Member=value settings; `#` starts a comment.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class Listing
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>Builds the listed objects (inert templates when asset is true) and returns the roots.</summary>
        public static List<GameObject> Build(string text, bool asset)
        {
            var roots = new List<GameObject>();
            var stack = new List<GameObject>();
            var refs = new List<(object target, MemberInfo member, string path, GameObject at)>();
            Engine.suspendWake++;
            try
            {
                foreach (string raw in text.Replace("\r", "").Split('\n'))
                {
                    List<string> tokens = Tokens(raw);
                    if (tokens.Count == 0) continue;
                    int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                    var go = new GameObject(tokens[0], asset);
                    if (depth == 0) roots.Add(go);
                    else
                    {
                        Transform p = stack[depth - 1].transform;
                        go.transform._parent = p;
                        p.children.Add(go.transform);
                    }
                    if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                    stack.Add(go);
                    foreach (string tok in tokens.Skip(1))
                    {
                        int eq = tok.IndexOf('=');
                        if (eq < 0) { go.AddComponent(TypeOf(tok)); continue; }
                        string key = tok.Substring(0, eq), value = Unquote(tok.Substring(eq + 1));
                        Set(go, key, value, refs);
                    }
                }
                foreach (var (target, member, path, at) in refs) SetMember(target, member, Resolve(path, Type(member), at, roots));
            }
            finally { Engine.suspendWake--; }
            return roots;
        }

        static List<string> Tokens(string line)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false;
            foreach (char c in line)
            {
                if (c == '"') { quoted = !quoted; sb.Append(c); continue; }
                if (!quoted && c == '#') break;
                if (!quoted && char.IsWhiteSpace(c)) { if (sb.Length > 0) { list.Add(sb.ToString()); sb.Clear(); } continue; }
                sb.Append(c);
            }
            if (sb.Length > 0) list.Add(sb.ToString());
            if (list.Count > 0) list[0] = Unquote(list[0]);
            return list;
        }

        static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2).Replace("\\n", "\n") : s;

        internal static Type TypeOf(string name)
        {
            if (types.TryGetValue(name, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
            return types[name] = t ?? throw new Exception("Listing: no component type " + name);
        }

        static void Set(GameObject go, string key, string value, List<(object, MemberInfo, string, GameObject)> refs)
        {
            switch (key)
            {
                case "active": go.activeSelf_ = bool.Parse(value); return;
                case "pos": go.transform.localPosition = (Vector3)Convert(value, typeof(Vector3)); return;
                case "rot": go.transform.localRotation = Quaternion.Euler((Vector3)Convert(value, typeof(Vector3))); return;
                case "scale": go.transform.localScale = (Vector3)Convert(value, typeof(Vector3)); return;
            }
            int dot = key.IndexOf('.');
            string comp = key.Substring(0, dot), memberName = key.Substring(dot + 1);
            Component target = go.components.LastOrDefault(c => c.GetType().Name == comp) ?? throw new Exception($"Listing: {go.name} has no {comp}");
            MemberInfo member = null;
            for (Type t = target.GetType(); t != null && member == null; t = t.BaseType)
                member = (MemberInfo)t.GetField(memberName, Any | BindingFlags.DeclaredOnly) ?? t.GetProperty(memberName, Any | BindingFlags.DeclaredOnly);
            if (member == null) throw new Exception($"Listing: {comp} has no member {memberName}");
            if (typeof(Object).IsAssignableFrom(Type(member))) refs.Add((target, member, value, go));
            else SetMember(target, member, Convert(value, Type(member)));
        }

        static Type Type(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
        static void SetMember(object target, MemberInfo m, object v)
        {
            if (m is FieldInfo f) f.SetValue(target, v); else ((PropertyInfo)m).SetValue(target, v);
        }

        /// <summary>An object reference is a path from a root of the listing ("Ball", "Terrain/X"), or a scene object's path.</summary>
        static object Resolve(string value, Type type, GameObject at, List<GameObject> roots)
        {
            string[] parts = value.Split('/');
            GameObject go = roots.FirstOrDefault(r => r.name == parts[0])?.transform.Find(string.Join("/", parts.Skip(1)))?.gameObject
                ?? at.transform.Find(value)?.gameObject ?? GameObject.Find(value);
            if (go == null) throw new Exception("Listing: no object " + value);
            return type == typeof(GameObject) || type == typeof(Object) ? go : (object)go.GetComponent(type);
        }

        static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        internal static object Convert(string v, Type t)
        {
            if (t == typeof(string)) return v;
            if (t == typeof(float)) return F(v);
            if (t == typeof(bool)) return v == "1" || v.ToLowerInvariant() == "true";
            float[] n = t.IsValueType && t.Namespace == "UnityEngine" ? v.Split(',').Select(F).ToArray() : null;
            if (t == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            if (t == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (string item in v.Split(';')) l.Add(Convert(item, t.GetGenericArguments()[0]));
                return l;
            }
            throw new Exception($"Listing: cannot read {v} as {t.Name}");
        }
    }
}
