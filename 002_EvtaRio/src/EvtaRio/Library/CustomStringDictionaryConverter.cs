/*
 * Reads and writes a Dictionary<string, int> kept as nested JSON text inside a string field, such
 * as "{\"gold\":5}". Writing serializes the dictionary first, then stores that text as a string
 * value.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EvtaRio.Library
{
	public class CustomStringDictionaryConverter : JsonConverter
	{
		public CustomStringDictionaryConverter()
		{
		}

		public override bool CanConvert(Type objectType)
		{
			if(objectType == typeof(Dictionary<string, int>))
			{
				return true;
			}

			return false;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// A token that is not a string fails this cast with an InvalidCastException.
			string data = (string)reader.Value;
			return JsonConvert.DeserializeObject<Dictionary<string, int>>(data);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			string data = JsonConvert.SerializeObject(value);
			writer.WriteValue(data);
		}
	}
}
