using System;
using Newtonsoft.Json;

namespace Got.Libraries
{
    /// <summary>
    /// JSON text of configurations, through Newtonsoft.Json. The text is indented so saved files
    /// stay readable. Deserialization fills the objects that getters create, which lets
    /// interface-typed lists be filled with their items.
    /// </summary>
    public static class JsonSerialization
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static object Deserialize(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type);
        }
    }
}
