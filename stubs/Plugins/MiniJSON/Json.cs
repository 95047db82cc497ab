// Stands in for MiniJSON (MiniJSON.Json): JSON text to Dictionary<string, object> (objects),
// ArrayList (arrays, as MiniJsonData reads them), numbers, strings, bools and null. The work is done
// by System.Text.Json through PluginJson.
using System.Collections;
using System.Collections.Generic;

namespace MiniJSON
{
    public static class Json
    {
        /// <summary>Null when the text is not JSON.</summary>
        public static object Deserialize(string json)
        {
            return PluginJson.Parse(json, () => new Dictionary<string, object>(), () => new ArrayList());
        }
    }
}
