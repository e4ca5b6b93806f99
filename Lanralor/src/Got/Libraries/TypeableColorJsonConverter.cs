/*
 * Stores a TypeableColor in JSON as a single string: writing uses its ToString text, and reading
 * passes the token's string to the TypeableColor constructor.
 */
namespace Got.Libraries
{
	using System;
	using ColorManagement.ColorModels;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	public class TypeableColorJsonConverter
		: JsonConverter
	{
		public override bool CanRead => true;
		public override bool CanWrite => true;

		/// <summary>
		/// Only the exact TypeableColor type is handled, not types derived from it.
		/// </summary>
		public override bool CanConvert(Type objectType)
			=>
			objectType == typeof(TypeableColor);

		public override object ReadJson(
			JsonReader reader,
			Type objectType,
			object existingValue,
			JsonSerializer serializer)
			=> new TypeableColor(
					JToken.Load(reader).ToObject<string>());

		public override void WriteJson(
			JsonWriter writer,
			object value,
			JsonSerializer serializer)
			=> writer.WriteValue(value.ToString());
	}
}
