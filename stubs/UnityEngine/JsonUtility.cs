// Stand-in for UnityEngine's JsonUtility: reads JSON into the fields Unity serializes (public or
// [SerializeField]) whose types it can serialize; a nested class without [Serializable] stays null.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class JsonUtility
	{
		private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsResolver() };

		/// <summary>
		/// A null json string throws here, while Unity's FromJson returns the default; this stub
		/// also omits Unity's ArgumentException for types derived from Object.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }

		private sealed class FieldsResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var members = new List<MemberInfo>();
				for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (Object.IsSerialized(f) && CanSerialize(f.FieldType)) members.Add(f);
					}
				}
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty property = base.CreateProperty(member, memberSerialization);
				property.Readable = property.Writable = true;
				return property;
			}

			private static bool CanSerialize(Type t)
			{
				if (t.IsArray) return CanSerialize(t.GetElementType());
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return CanSerialize(t.GetGenericArguments()[0]);
				return t.IsPrimitive || t.IsEnum || t == typeof(string) || Object.IsStub(t) || t.IsDefined(typeof(SerializableAttribute), false);
			}
		}
	}
}
