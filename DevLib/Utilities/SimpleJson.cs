using Newtonsoft.Json;

namespace DevLib.Utilities
{
    /// <summary>
    /// The JSON reader DevLib's callers name; Json.NET does the work.
    /// </summary>
    public static class SimpleJson
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
