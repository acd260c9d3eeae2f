using Newtonsoft.Json;

namespace RenvaRex.Core.Models.Groups;

/// <summary>
/// Reads JSON typed as IReadonlyGroup (or Group, which inherits the attribute) into a Group.
/// Writing uses the default serialization.
/// </summary>
public class GroupConverter : JsonConverter
{
    public override bool CanWrite => false;

    public override bool CanConvert(Type objectType) => typeof(IReadonlyGroup).IsAssignableFrom(objectType);

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        var group = existingValue as Group ?? new Group();
        serializer.Populate(reader, group);
        return group;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        => throw new NotSupportedException();
}
