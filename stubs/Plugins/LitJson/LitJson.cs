// Stands in for the LitJson library in its LitJson.Kro build (JsonData, IJsonWrapper, JsonMapper).
// Some first-commit files name these types with no using line, so global aliases make them visible
// everywhere. JsonMapper.ToObject maps JSON onto public fields and properties with System.Text.Json.
global using IJsonWrapper = LitJson.Kro.IJsonWrapper;
global using JsonData = LitJson.Kro.JsonData;
global using JsonMapper = LitJson.Kro.JsonMapper;

namespace LitJson.Kro
{
    public interface IJsonWrapper
    {
    }

    public class JsonData : IJsonWrapper
    {
    }

    public static class JsonMapper
    {
        private static readonly System.Text.Json.JsonSerializerOptions s_Options = new System.Text.Json.JsonSerializerOptions
        {
            IncludeFields = true,
            AllowTrailingCommas = true,
        };

        public static T ToObject<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, s_Options);
        }
    }
}
