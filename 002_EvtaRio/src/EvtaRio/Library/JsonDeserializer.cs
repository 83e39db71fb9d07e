/*
 * Turns a JSON table into a dictionary by one of two paths. For built-in JSON, Unity's JsonUtility
 * reads a {"data":[...]} wrapper, and each row is keyed by its public ID field, found through
 * reflection. Otherwise Newtonsoft reads an object whose property names are already the keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace EvtaRio.Library
{
	[System.Serializable]
	public class BuiltInJsonFormat<TValue>
	{
		public List<TValue> data;
	}

	public class JsonDeserializer
	{
		private const string ID = "ID";

		private enum KeyType
		{
			NONE,
			INT,
			STRING,
		}

		public static Dictionary<TKey, TValue> Deserialize<TKey, TValue>(string pJson, bool pIsBuiltinJson)
		{
			if(pIsBuiltinJson)
			{
				BuiltInJsonFormat<TValue> pBuiltinJsonFormat = JsonUtility.FromJson<BuiltInJsonFormat<TValue>>(pJson);
				// data is null when TValue lacks [System.Serializable] or when the JSON has no
				// data array.
				if(pBuiltinJsonFormat.data == null)
				{
					throw new System.FormatException($"Please check [System.Serializable] has been added on {typeof(TValue)}.");
				}
				return ConvertListToDictionary<TKey, TValue>(pBuiltinJsonFormat.data);
			}
			return JsonConvert.DeserializeObject<Dictionary<TKey, TValue>>(pJson);
		}

		private static Dictionary<TKey, TValue> ConvertListToDictionary<TKey, TValue>(List<TValue> pDataList)
		{
			// Throws a NotSupportedException for any key type other than int or string, before any
			// row is read.
			KeyType keyType = ParseKeyType<TKey>();

			Dictionary<TKey, TValue> resultDictionary = new Dictionary<TKey, TValue>();
			if(keyType != KeyType.NONE)
			{
				for(int i = 0; i < pDataList.Count; i++)
				{
					TValue data = pDataList[i];
					object key = GetKey(data);
					switch(keyType)
					{
					case KeyType.INT:
						// Dictionary.Add throws an ArgumentException on a repeated ID, and the
						// cast needs the ID field to be exactly TKey's type.
						resultDictionary.Add((TKey)key, data);
						break;
					case KeyType.STRING:
						string stringKey = System.Convert.ToString(key);
						// Rows whose ID is null or empty are skipped.
						if (!string.IsNullOrEmpty(stringKey))
						{
							resultDictionary.Add((TKey)key, data);
						}
						break;
					}
				}
			}

			return resultDictionary;
		}

		private static KeyType ParseKeyType<TKey>()
		{
			KeyType keyType = KeyType.NONE;
			if(typeof(TKey) == typeof(int))
			{
				keyType = KeyType.INT;
			}
			else if(typeof(TKey) == typeof(string))
			{
				keyType = KeyType.STRING;
			}
			else
			{
				throw new System.NotSupportedException($"{typeof(TKey)} type not support!");
			}

			return keyType;
		}

		private static object GetKey(object pData)
		{
			System.Type type = pData.GetType();
			// GetField finds only a public field named ID, not a property.
			FieldInfo field = type.GetField(ID);
			return field.GetValue(pData);
		}
	}
}
