/*
 * Fills the required Text component with the localized string for a numeric ID and refills it on
 * every language change, subscribing in Start and unsubscribing in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace EvtaRio.Library
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        [SerializeField]
        private int ID = 0;
        public Action<string> TextChangedCallback;

        public Text TextComponent { get; private set; }

        #region MonoBehavior Delegate
        private void Start()
        {
            SetText(this.ID);
            LocalizationManager.Instance.LanguageChangedCallback += OnLanguageChanged;
            
        }

        private void OnDestroy()
        {
            LocalizationManager.Instance.LanguageChangedCallback -= OnLanguageChanged;
        }
        #endregion

        private void OnLanguageChanged()
        {
            SetText(this.ID);
        }

        #region Function
        /// <summary>
        /// The Text is fetched lazily so this also works when called before Start; the ID is stored
        /// so a later language change reloads the same string, and listeners then receive the new
        /// text.
        /// </summary>
        public void SetText(int pID)
        {
            if(this.TextComponent == null)
            {
                this.TextComponent = GetComponent<Text>();
            }
            
            this.ID = pID;
            this.TextComponent.text = LocalizationManager.Instance.GetLocalizedString(pID);
            if (TextChangedCallback != null)
            {
                TextChangedCallback(this.TextComponent.text);
            }
        }
        #endregion
    }
}
