// Shared by the JSON stand-ins React.JsonSerializer and MiniJSON.Json: not a
// plug-in itself. Reading and writing are handed on to System.Text.Json; this only maps its tree to
// and from the containers each library hands out.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

internal static class PluginJson
{
    /// <summary>Parses text into objects from newObject, arrays from newArray, numbers as int, long or
    /// double, strings, bools and null. Text that is not JSON gives null.</summary>
    public static object Parse(string text, Func<IDictionary> newObject, Func<IList> newArray)
    {
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        try
        {
            using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
            {
                return Convert(doc.RootElement, newObject, newArray);
            }
        }
        catch (JsonException)
        {
            return null;
        }
    }

    private static object Convert(JsonElement e, Func<IDictionary> newObject, Func<IList> newArray)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                IDictionary obj = newObject();
                foreach (JsonProperty p in e.EnumerateObject())
                {
                    obj[p.Name] = Convert(p.Value, newObject, newArray);
                }
                return obj;
            case JsonValueKind.Array:
                IList list = newArray();
                foreach (JsonElement item in e.EnumerateArray())
                {
                    list.Add(Convert(item, newObject, newArray));
                }
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                int i;
                long l;
                // Integers that fit in 32 bits come out as int; MiniJSON gives long for every
                // integer, so code casting its results to long can meet an int here.
                if (e.TryGetInt32(out i)) return i;
                if (e.TryGetInt64(out l)) return l;
                return e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }

    /// <summary>Writes dictionaries as objects, other enumerables as arrays, numbers, strings, bools,
    /// enums as their number, and any other object by its public fields and properties.</summary>
    public static string Write(object value)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
            {
                Write(w, value, 0);
            }
            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }

    private static void Write(Utf8JsonWriter w, object v, int depth)
    {
        if (v == null || depth > 64)
        {
            w.WriteNullValue();
            return;
        }
        if (v is string s) { w.WriteStringValue(s); return; }
        if (v is bool b) { w.WriteBooleanValue(b); return; }
        if (v is char c) { w.WriteStringValue(c.ToString()); return; }
        if (v is Enum) { w.WriteRawValue(System.Convert.ToInt64(v).ToString(CultureInfo.InvariantCulture)); return; }
        if (v is float f) { w.WriteNumberValue(f); return; }
        if (v is double d) { w.WriteNumberValue(d); return; }
        if (v is decimal m) { w.WriteNumberValue(m); return; }
        if (v is ulong ul) { w.WriteNumberValue(ul); return; }
        if (v is IConvertible && v.GetType().IsPrimitive)
        {
            w.WriteNumberValue(System.Convert.ToInt64(v, CultureInfo.InvariantCulture));
            return;
        }
        if (v is IDictionary dict)
        {
            w.WriteStartObject();
            foreach (DictionaryEntry en in dict)
            {
                w.WritePropertyName(System.Convert.ToString(en.Key, CultureInfo.InvariantCulture));
                Write(w, en.Value, depth + 1);
            }
            w.WriteEndObject();
            return;
        }
        // Any enumerable becomes an array here, while MiniJSON writes only an IList as an array
        // and other sequences as their ToString text.
        if (v is IEnumerable seq)
        {
            w.WriteStartArray();
            foreach (object item in seq)
            {
                Write(w, item, depth + 1);
            }
            w.WriteEndArray();
            return;
        }
        // Other objects are written as JSON objects of their public members, where MiniJSON writes
        // them, enums included, as the string from ToString.
        w.WriteStartObject();
        foreach (FieldInfo fi in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            w.WritePropertyName(fi.Name);
            Write(w, fi.GetValue(v), depth + 1);
        }
        foreach (PropertyInfo pi in v.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (pi.CanRead && pi.GetIndexParameters().Length == 0)
            {
                w.WritePropertyName(pi.Name);
                Write(w, pi.GetValue(v, null), depth + 1);
            }
        }
        w.WriteEndObject();
    }
}
