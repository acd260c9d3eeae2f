/*
 * Converts a MediaDuration to and from a plain number of seconds in JSON. A JSON null reads back
 * as a null MediaDuration, and any number becomes a Valid duration. Writing emits InSeconds, which
 * is 0 for a duration without a value and null only for a null instance.
 */
using Newtonsoft.Json;

namespace RenvaRex.Core.Utilities.Imaging
{
    public class MediaDurationJsonConverter : JsonConverter<MediaDuration>
    {
        public override MediaDuration ReadJson(JsonReader reader, Type objectType, MediaDuration existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            var seconds = serializer.Deserialize<double?>(reader);
            if (seconds == null)
                return null;

            return new MediaDuration(seconds);
        }

        public override void WriteJson(JsonWriter writer, MediaDuration value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value?.InSeconds);
        }
    }
}
