/*
 * Sets the font size of the UI Text on this object from a per-language table and keeps it in step
 * with language changes. Start turns off Best Fit, applies the size for the current language, then
 * subscribes to LocalizationManager's change event; OnDestroy unsubscribes again. The lookup picks
 * the first custom entry for the language and falls back to the default entry otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

namespace EvtaRio.Library
{
    public class LocalizedFont : MonoBehaviour
    {
        [Serializable]
        public class FontSetting
        {
            public Language Language;
            public int Size;

            public FontSetting(Language pLanguage, int pSize)
            {
                this.Language = pLanguage;
                this.Size = pSize;
            }
        }

        [SerializeField]
        private FontSetting DefaultFontSetting;

        [SerializeField]
        private List<FontSetting> CustomFontSettings;

        private Text textComponent;

        #region MonoBehavior Delegate
        private void Start()
        {
            this.textComponent = GetComponent<Text>();
            // Best Fit is switched off because with it enabled the Text chooses its own size and
            // would ignore the size set below.
            if (this.textComponent != null && this.textComponent.resizeTextForBestFit)
            {
                this.textComponent.resizeTextForBestFit = false;
                Debug.LogWarning("Disable 'Best Fit' by LocalizedFont");
            }
            ChangeFontSetting();
            LocalizationManager.Instance.LanguageChangedCallback += OnLanguageChanged;
        }

        private void OnDestroy()
        {
            LocalizationManager.Instance.LanguageChangedCallback -= OnLanguageChanged;
        }
        #endregion
        
        private void OnLanguageChanged()
        {
            ChangeFontSetting();
        }

        private void ChangeFontSetting()
        {
            var currentLang = LocalizationManager.Instance.GetCurrentLanguage();
            var fontSetting = FindFontSetting(currentLang);

            // Only Size is applied; the font asset itself is left as it is.
            this.textComponent.fontSize = fontSetting.Size;            
        }

        /// <summary>
        /// Linear search in which the first entry for a language wins, so a later duplicate is
        /// never used; a null list or no match returns DefaultFontSetting.
        /// </summary>
        public FontSetting FindFontSetting(Language pLanguage)
        {
            if(this.CustomFontSettings != null)
            {
                for(int i = 0; i < this.CustomFontSettings.Count; i++)
                {
                    FontSetting fontSetting = this.CustomFontSettings[i];
                    if(fontSetting.Language == pLanguage)
                    {
                        return fontSetting;
                    }
                }
            }
            
            return this.DefaultFontSetting;
        }
    }
}
