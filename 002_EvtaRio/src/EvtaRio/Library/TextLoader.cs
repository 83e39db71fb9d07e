/*
 * Loads bundled text from Resources/Data and can deserialize it with Newtonsoft. A missing asset
 * raises a FileNotFoundException.
 */
using Newtonsoft.Json;
using System.IO;
using UnityEngine;

namespace EvtaRio.Library
{
	public class TextLoader
	{
		private const string STATIC_DATA_DIRECTORY = "Data";

		public TextLoader() {}

		public static T LoadJsonFile<T>(string pFile)
		{
			string jsonString = LoadFile(pFile);
			return JsonConvert.DeserializeObject<T>(jsonString);
		}

		public static string LoadFile(string pFile)
		{
			return LoadFromResources(pFile);
		}

		private static string LoadFromResources(string pFile)
		{
			// Resources paths leave out the extension, so "items" finds the text asset
			// Resources/Data/items.
			string filePath = STATIC_DATA_DIRECTORY + "/" + pFile;
			TextAsset targetFile = Resources.Load<TextAsset>(filePath);
			if(targetFile == null)
			{
				throw new FileNotFoundException($"Can't found file from [{filePath}]");
			}
			return targetFile.text;
		}

		private static string LoadFromDownloadPath(string pFile)
		{
			// Reads the same name from the persistent data folder, where the .json extension is
			// added to the path.
			string filePath = $"{Application.persistentDataPath}/{STATIC_DATA_DIRECTORY}/{pFile}.json";
			return File.ReadAllText(filePath);
		}
	}
}
