// Stands in for the React plug-in's JSON serializer (React.JsonSerializer): JSON text to and from
// Hashtable (objects), ArrayList (arrays), numbers, strings, bools and null. The work is done by
// System.Text.Json through PluginJson.
using System.Collections;

namespace React
{
    public static class JsonSerializer
    {
        /// <summary>Null when the text is not JSON.</summary>
        public static object Decode(string json)
        {
            return PluginJson.Parse(json, () => new Hashtable(), () => new ArrayList());
        }

        public static string Encode(object value)
        {
            return PluginJson.Write(value);
        }
    }
}
