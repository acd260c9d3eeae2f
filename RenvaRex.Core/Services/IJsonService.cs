using Newtonsoft.Json;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// JSON (de)serialization used by the services and by view models saving their state.
    /// </summary>
    public interface IJsonService
    {
        string SerializeObject(object value);

        string SerializeObject(object value, JsonSerializerSettings settings);

        /// <summary>
        /// source names the caller; it is reported if serialization fails.
        /// </summary>
        string SerializeObject(object value, string source);

        T DeserializeObject<T>(string json);

        T DeserializeObject<T>(string json, JsonSerializerSettings settings);

        /// <summary>
        /// source names the caller; a failure is logged with it and gives default(T).
        /// </summary>
        T DeserializeObject<T>(string json, string source);
    }
}
