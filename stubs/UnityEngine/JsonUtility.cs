// Stand-in for Unity's UnityEngine.JsonUtility (engine not available here): the fields Unity
// serializes (public or [SerializeField], not static/readonly/[NonSerialized]) of plain types,
// enums (as numbers), strings, arrays and List<T>, nested [Serializable] classes and structs;
// other members are skipped. Parsing goes through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Only reading is given in this stub: unlike Unity's JsonUtility, it has no ToJson and no
    /// FromJsonOverwrite.
    /// </summary>
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        static IEnumerable<FieldInfo> Fields(Type t)
        {
            var chain = new List<Type>();
            for (var b = t; b != null && b != typeof(object) && b != typeof(Object); b = b.BaseType) chain.Insert(0, b);
            foreach (var b in chain)
                foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Supported(f.FieldType, true))
                        yield return f;
        }

        static Type Element(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        static bool Plain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
        static bool Composite(Type t) => !t.IsAbstract && !t.IsGenericTypeDefinition && !typeof(Delegate).IsAssignableFrom(t)
            && (t.IsDefined(typeof(SerializableAttribute), false) || t.IsValueType && t.Namespace == "UnityEngine");
        static bool Supported(Type t, bool allowList)
        {
            var e = Element(t);
            if (e != null) return allowList && (t.IsArray ? t.GetArrayRank() == 1 : true) && Supported(e, false);
            return Plain(t) || typeof(Object).IsAssignableFrom(t) || Composite(t) && !(t.Namespace ?? "").StartsWith("System");
        }

        static object New(Type t) => t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null
            ? System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var o = New(type);
            return Overwrite(json, o);
        }

        static object Overwrite(string json, object o)
        {
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                return Fill(doc.RootElement, o, 0);
            }
        }

        static object Fill(JsonElement j, object o, int depth)
        {
            if (depth > MaxDepth) return o;
            foreach (var f in Fields(o.GetType()))
                if (j.TryGetProperty(f.Name, out var v)) f.SetValue(o, Read(v, f.FieldType, f.GetValue(o), depth));
            return o;
        }

        static object Read(JsonElement j, Type t, object old, int depth)
        {
            var e = Element(t);
            if (e != null)
            {
                if (j.ValueKind != JsonValueKind.Array) return old;
                var items = new List<object>();
                foreach (var x in j.EnumerateArray()) items.Add(Read(x, e, null, depth));
                if (t.IsArray) { var a = Array.CreateInstance(e, items.Count); for (int i = 0; i < a.Length; i++) a.SetValue(items[i], i); return a; }
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in items) l.Add(x);
                return l;
            }
            if (t == typeof(string)) return j.ValueKind == JsonValueKind.String ? j.GetString() : j.ValueKind == JsonValueKind.Null ? old : j.GetRawText();
            if (typeof(Object).IsAssignableFrom(t)) return old;
            if (t == typeof(bool))
                return j.ValueKind == JsonValueKind.True ? true : j.ValueKind == JsonValueKind.False ? false : j.ValueKind == JsonValueKind.Number ? j.GetDouble() != 0 : old ?? false;
            if (Plain(t))
            {
                string s = j.ValueKind == JsonValueKind.String ? j.GetString() : j.ValueKind == JsonValueKind.Number ? j.GetRawText() : null;
                if (s == null) return old ?? Activator.CreateInstance(t);
                try
                {
                    var target = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
                    object n;
                    if (t.IsEnum && !double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _)) return Enum.Parse(t, s, true);
                    if (target == typeof(float) || target == typeof(double) || target == typeof(decimal)) n = Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), target, CultureInfo.InvariantCulture);
                    else if (target == typeof(char)) n = s.Length == 1 && j.ValueKind == JsonValueKind.String ? s[0] : (char)long.Parse(s, CultureInfo.InvariantCulture);
                    else n = long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var li) ? Convert.ChangeType(li, target, CultureInfo.InvariantCulture)
                        : Convert.ChangeType(Math.Truncate(double.Parse(s, CultureInfo.InvariantCulture)), target, CultureInfo.InvariantCulture);
                    return t.IsEnum ? Enum.ToObject(t, n) : n;
                }
                catch (Exception) { return old ?? Activator.CreateInstance(t); }
            }
            if (j.ValueKind != JsonValueKind.Object) return old;
            return Fill(j, old ?? New(t), depth + 1);
        }
    }
}
