/*
 * One save slot: a set of values by key, kept in memory as JSON and written to the file
 * <persistent data>/<folder>/<slot>.json through an IFileIO. SetData replaces a key's value with a
 * JSON copy of the object, Save writes every key, Load replaces the keys in memory with the
 * file's. GetData converts a key's value back to the asked type, or returns the type's default
 * when the key is absent.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EvtaRio.Library
{
	public class SavedData
	{
		private const string FILE_EXTENSION = ".json";

		private string folder;
		private string slot;
		private IFileIO fileIO;
		private JObject data = new JObject();

		public SavedData(string pFolder, string pSlot)
		{
			folder = pFolder;
			slot = pSlot;
			fileIO = new AsyncFileIO(pFolder, pSlot + FILE_EXTENSION);
		}

		public void SetData(string pKey, object pData)
		{
			data[pKey] = JToken.FromObject(pData);
		}

		public T GetData<T>(string pKey)
		{
			JToken token;
			if (!data.TryGetValue(pKey, out token))
			{
				return default(T);
			}
			return token.ToObject<T>();
		}

		/// <summary>
		/// Empties the keys in memory only; the file keeps them until the next Save.
		/// </summary>
		public void ClearData()
		{
			data = new JObject();
		}

		/// <summary>
		/// Empties the keys in memory and in the file.
		/// </summary>
		public void DeleteKeys()
		{
			ClearData();
			Save(null);
		}

		public void Save(Action pDoneCallback)
		{
			fileIO.Write(data.ToString(Formatting.None), pDoneCallback);
		}

		/// <summary>
		/// An empty or new file loads as no keys.
		/// </summary>
		public void Load(Action pDoneCallback)
		{
			fileIO.Read(pContent =>
			{
				data = string.IsNullOrEmpty(pContent) ? new JObject() : JObject.Parse(pContent);
				if (pDoneCallback != null)
				{
					pDoneCallback();
				}
			});
		}

		public void Close()
		{
			fileIO.Close();
		}

		public string ToTaskDebugMessage()
		{
			return string.Format("SavedData [{0}/{1}] keys: {2}", folder, slot, string.Join(", ", data.Properties().Select(pProperty => pProperty.Name)));
		}
	}
}
