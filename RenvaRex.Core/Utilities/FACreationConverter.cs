using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Reads JSON into an object that Create picks from the JSON itself (for example from a "type"
	/// field), then fills it from the same JSON. Writing uses the default serialization.
	/// </summary>
	public abstract class FACreationConverter<T> : JsonConverter
	{
		public override bool CanWrite => false;

		public abstract T Create(Type objectType, JObject jObject);

		public override bool CanConvert(Type objectType) => typeof(T).IsAssignableFrom(objectType);

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;

			var jObject = JObject.Load(reader);
			var target = Create(objectType, jObject);
			using (var jsonReader = jObject.CreateReader())
			{
				serializer.Populate(jsonReader, target);
			}

			return target;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			=> throw new NotSupportedException();
	}
}
