/*
 * Each overload hands straight to JsonConvert; the two taking a source string name the caller in
 * the error text but treat failure differently: serializing rethrows a JsonSerializationException,
 * deserializing logs it and returns default.
 */
using System;
using Newtonsoft.Json;

namespace RenvaRex.Core.Services
{
    /// <summary>
    /// IJsonService on Newtonsoft.Json with its default settings.
    /// </summary>
    public class JsonService : IJsonService
    {
        public string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public string SerializeObject(object value, JsonSerializerSettings settings)
        {
            return JsonConvert.SerializeObject(value, settings);
        }

        public string SerializeObject(object value, string source)
        {
            try
            {
                return JsonConvert.SerializeObject(value);
            }
            catch (Exception ex)
            {
                // The original exception stays as the inner exception, so its stack trace is kept.
                throw new JsonSerializationException($"Serialization failed in {source}: {ex.Message}", ex);
            }
        }

        public T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public T DeserializeObject<T>(string json, JsonSerializerSettings settings)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public T DeserializeObject<T>(string json, string source)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (Exception ex)
            {
                RenvaRexLogger.Instance.Exception(new JsonSerializationException($"Deserialization failed in {source}: {ex.Message}", ex));
                // Failure yields default(T), null for reference types and zero or false for value
                // types, which callers cannot tell apart from JSON that holds null.
                return default;
            }
        }
    }
}
