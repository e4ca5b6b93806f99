namespace Got.Libraries
{
	using System;
	using Newtonsoft.Json;

	/// <summary>
	/// Decide how to convert an object of type <typeparamref name="TConcreteType"/> during
	/// JSON de/serialization.
	/// 
	/// Although for <typeparamref name="TBaseType"/> this doesn't make much sense, try to use
	/// <see cref="PolymorphicJsonConverter{TBaseType}"/> instead, when it's possible.
	/// 
	/// This converter could be used, for example, when:
	/// * a <typeparamref name="TBaseType"/> is abstract and nothing like type-tag to check for the
	///   concreate <typeparamref name="TConcreteType"/> is used by the de/serializer; or
	/// * <typeparamref name="TBaseType"/> is <see cref="ValueType"/>.
	/// </summary>
	public class ConcreteJsonConverter<TConcreteType>
		: JsonConverter where TConcreteType : new()
	{
		/// <summary>
		/// Used only for reading; writing falls back to the default serializer because CanWrite is
		/// false.
		/// </summary>
		public override bool CanRead => true;
		public override bool CanWrite => false;

		public override bool CanConvert(Type objectType)
			=>
			objectType == typeof(TConcreteType)
			|| (objectType.IsAbstract && objectType.IsAssignableFrom(typeof(TConcreteType)));

		/// <summary>
		/// Creates TConcreteType even when the declared type is abstract or an interface; a JSON null
		/// stays null.
		/// </summary>
		public override object ReadJson(
			JsonReader reader,
			Type objectType,
			object existingValue,
			JsonSerializer serializer
		)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;
			object value = new TConcreteType();
			serializer.Populate(reader, value);
			return value;
		}

		/// <summary>
		/// Never called while CanWrite is false.
		/// </summary>
		public override void WriteJson(
			JsonWriter writer,
			object value,
			JsonSerializer serializer)
			=> throw new InvalidOperationException(
				"Must use the default serialization.");
	}
}
