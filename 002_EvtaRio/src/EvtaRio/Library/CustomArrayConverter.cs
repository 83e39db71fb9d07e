/*
 * Newtonsoft converter that stores a T[] as one comma-separated JSON string, turning "3,5,8" into
 * an int array and back again.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

namespace EvtaRio.Library
{
	public class CustomArrayConverter<T> : JsonConverter
	{
		private const char COMMA = ',';

		public CustomArrayConverter()
		{
		}

		public override bool CanConvert(Type objectType)
		{
			if(objectType == typeof(T[]))
			{
				return true;
			}

			return false;
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// Any non-string token, such as a real JSON array, is rejected with a FormatException.
			if (!(reader.Value is string)) { throw new FormatException($"Data {reader.Value} should be string type, not {reader.Value?.GetType().Name} type"); }

			string data = (string)reader.Value;

			// An empty string reads as an empty array instead of an array holding one blank entry.
			if(string.IsNullOrEmpty(data))
			{
				return new T[]{ };
			}

			string[] splitArray = data.Split(COMMA);
			T[] resultArray = new T[splitArray.Length];
			for(int i = 0; i < splitArray.Length; i++)
			{
				// Each piece goes through Convert.ChangeType, which throws when a piece cannot
				// become T, for example "a" for int.
				T value = (T)Convert.ChangeType(splitArray[i], typeof(T));
				resultArray[i] = value;
			}

			return resultArray;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			string data = string.Empty;
			if(value.GetType() == typeof(T[]))
			{
				T[] resultArray = (T[])value;
				for(int i = 0; i < resultArray.Length; i++)
				{
					// The last element gets no trailing comma, so {4, 5} writes "4,5".
					if(i == resultArray.Length - 1)
					{
						data += resultArray[i].ToString();
					}
					else
					{
						data += resultArray[i].ToString() + COMMA;
					}
				}
			}
			else
			{
				throw new Exception($"{value.GetType()} is not {typeof(T)}[] object.");
			}

			writer.WriteValue(data);
		}
	}
}
