using Newtonsoft.Json;

namespace RenvaRex.Core.Utilities
{
	/// <summary>
	/// Reads JSON declared as TAbstract (an interface or abstract type) into a new TImpl. Writing
	/// uses the default serialization.
	/// </summary>
	public class AbstractToImplJsonConverter<TAbstract, TImpl> : JsonConverter
		where TImpl : TAbstract, new()
	{
		public override bool CanWrite => false;

		public override bool CanConvert(Type objectType) => objectType == typeof(TAbstract);

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;

			var value = new TImpl();
			serializer.Populate(reader, value);
			return value;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
			=> throw new NotSupportedException();
	}
}
