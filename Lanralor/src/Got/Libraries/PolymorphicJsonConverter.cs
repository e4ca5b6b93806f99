/*
 * Reads JSON for properties declared as TBaseType by loading the object, looking up its type label
 * at TypeNameProperty, creating the paired concrete type and populating it from the same JSON.
 * Writing is left to the default serializer because CanWrite is false.
 */
namespace Got.Libraries
{
	using System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Linq;

	/// <summary>
	/// Decide how to convert an object of some sub-type of <typeparamref name="TBaseType"/> during
	/// JSON de/serialization, according to the type name found at the given property name.
	/// </summary>
	public class PolymorphicJsonConverter<TBaseType>
		: JsonConverter where TBaseType : class
	{
		private string TypeNameProperty;
		private Tuple<string, Type>[] LabelTypePairs;

		public override bool CanRead => true;
		public override bool CanWrite => false;

		public PolymorphicJsonConverter(
			string typeNameProperty,
			params Tuple<string, Type>[] labelTypePairs)
		{
			TypeNameProperty = typeNameProperty;
			LabelTypePairs = labelTypePairs;
		}

		/// <summary>
		/// Only the exact base type is claimed, so populating the concrete instance does not
		/// re-enter this converter.
		/// </summary>
		public override bool CanConvert(Type objectType)
			=> objectType == typeof(TBaseType);

		public override object ReadJson(
			JsonReader reader,
			Type objectType,
			object existingValue,
			JsonSerializer serializer)
		{
			var jsonObj = JObject.Load(reader);
			TBaseType retval = null;
			var typeName =
				jsonObj[TypeNameProperty]
				.Value<string>();
			// Pairs are tried in order and the first matching label wins; the chosen type needs a
			// public parameterless constructor.
			foreach (var labelTypePair in LabelTypePairs)
			{
				if(
					TextUtil
					.Equal(
						typeName,
						labelTypePair.Item1)
				) {
					retval =
						(TBaseType)
						Activator.CreateInstance(
							labelTypePair.Item2);
					break;
				}
			}
			serializer.Populate(
				jsonObj.CreateReader(),
				retval);
			return retval;
		}

		public override void WriteJson(
			JsonWriter writer,
			object value,
			JsonSerializer serializer)
			=> throw new InvalidOperationException(
				"Must use the default serialization.");
	}
}
