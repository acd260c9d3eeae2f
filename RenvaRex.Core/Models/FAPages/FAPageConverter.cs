namespace RenvaRex.Core.Models.FAPages
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Reads JSON typed as IReadonlyFAPage (or FAPage, which inherits the attribute) into an FAPage.
    /// Writing uses the default serialization.
    /// </summary>
    public class FAPageConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => typeof(IReadonlyFAPage).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;

            var page = existingValue as FAPage ?? new FAPage();
            serializer.Populate(reader, page);
            return page;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            => throw new NotSupportedException();
    }
}
