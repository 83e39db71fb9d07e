/*
 * Loads a JSON dictionary of numbered phrases from a file named by base name and language, then
 * serves phrases by key, turning escaped line-break markers into line breaks and square brackets
 * into rich-text angle brackets. One lazily created shared instance holds the table and the
 * current language. LoadLocalizedText must run before any lookup, otherwise lookups log an error
 * and return empty text.
 */
using EvtaRio.Library.DataTransmission;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EvtaRio.Library
{
	public class LocalizationManager
	{
		private Language language;
		private static LocalizationManager instance = null;
		private Dictionary<int, LocalizationItem> localizedText;
		private const string missingTextString = "Localized text not found";
		public Action LanguageLoadedCallback;
		public Action LanguageChangedCallback;

		public LocalizationManager()
		{ }

		// Singleton
		public static LocalizationManager Instance {
			get {
				if (instance == null) {
					instance = new LocalizationManager();
				}
				return instance;
			}
		}

		public bool HasData()
		{
			return localizedText != null;
		}

		public void LoadLocalizedText(string pFileName, Language pLanguage = Language.TraditionalChinese)
		{
			if (localizedText != null)
				localizedText.Clear();

			localizedText = new Dictionary<int, LocalizationItem>();

			string fileName = pFileName + "_" + pLanguage.ToString();
			string data = TextLoader.LoadFile(fileName);
			localizedText = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, LocalizationItem>>(data);

			// The loaded callback runs before SetLanguage, so a listener reading
			// GetCurrentLanguage here still sees the previous language.
			if (LanguageLoadedCallback != null)
				LanguageLoadedCallback();

			Debug.Log("Localization Data loaded. Total count: " + localizedText.Count);
			SetLanguage(pLanguage);
		}

		private void SetLanguage(Language pLanguage)
		{
			// The changed callback fires only on a real change, so reloading the same language, or
			// a first load with the enum's default value, raises no change event.
			if (language != pLanguage) {
				language = pLanguage;
				if (LanguageChangedCallback != null)
					LanguageChangedCallback();
			}
		}

		public Language GetCurrentLanguage()
		{
			return language;
		}

		public string GetLocalizedStringWithoutNewLine(uint pKey)
		{
			// Line breaks are removed after conversion, so stored backslash-n markers are dropped
			// as well.
			string result = GetLocalizedString((int)pKey);
			result = result.Replace("\n", string.Empty);
			return result;
		}

		public string GetLocalizedString(uint pKey)
		{
			return GetLocalizedString((int)pKey);
		}

		public string GetLocalizedString(int pKey)
		{
			if (localizedText == null) {
				Debug.LogError("Load Localization Data First!");
				return string.Empty;
			}

			string value = missingTextString;
			if (localizedText.ContainsKey(pKey)) {
				LocalizationItem item = localizedText[pKey];
				if (!string.IsNullOrEmpty(item.Text)) {
					string result = item.Text;
					// For example, stored "[b]Hi" followed by a backslash-n marker becomes "<b>Hi"
					// and a line break.
					result = result.Replace("\\n", "\n");
					result = result.Replace("[", "<");
					result = result.Replace("]", ">");
					return result;
				} else {
					// Empty entries and absent keys both return the unconverted "[key] text not
					// found" text, e.g. "[42] text not found".
					value = "[" + pKey + "] text not found";
				}
			} else {
				value = "[" + pKey + "] text not found";
			}

			return value;
		}
	}
}
