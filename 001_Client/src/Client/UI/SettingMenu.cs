/*
 * Settings panel for sound, music and language. Start applies the saved sound and music states
 * through the same handlers the buttons use, sets the language label and arrows, and scrolls the
 * list to the current language. Arrow presses step the stored language index, save the new
 * language and broadcast LANGUAGE_CHANGE, which this panel hears while enabled and uses to relabel
 * its titles.
 */
using Client.Event;
using HitMonster.Game;
using EvtaRio.Library;
using UnityEngine;
using UnityEngine.UI;

namespace Client.UI
{
    public class SettingMenu : BaseUI
    {
        public ScrollRect ScrollRect;
        public Transform GridRoot;

        public Button SoundON;
        public Button SoundOFF;
        public Button MusicON;
        public Button MusicOFF;
        public RisingText TextLageuage;
        public GameObject LageuageLast;
        public GameObject LageuageNext;

        public RisingText TextMusicTitle;
        public RisingText TextSoundTitle;
        public RisingText TextLanguageTitle;

        public GameObject ResRoot;
        public GameObject LangPrefab;

        /// <summary>
        /// Holds one normalized vertical scroll value per entry in languageConfig, from 1 for the
        /// first entry down to 0 for the last.
        /// </summary>
        float[] ScrollPosition;
        // Use this for initialization
        void Start()
        {
            ResRoot.SetActive(false);
            // OnSound and OnMusic also store the state and play a click, so opening the panel
            // plays those sounds.
            OnSound(SettingDataDynamic.Instance.soundState);
            OnMusic(SettingDataDynamic.Instance.musicState);
            // Called directly because the handler ignores its argument, so the titles are set
            // before any event arrives.
            OnLanguageChange(null);
            // Both arrows are shown first and then the one at an end of the list is hidden;
            // because of the else-if, a one-entry list hides only the back arrow.
            LageuageLast.SetActive(true);
            LageuageNext.SetActive(true);

            int index = SettingDataDynamic.Instance.GetCurrentLanguageIndex();

            if (index == 0)
            {
                LageuageLast.SetActive(false);
            }
            else if (SettingDataDynamic.Instance.languageConfig.Length - 1 == index)
            {
                LageuageNext.SetActive(false);
            }
            var config = SettingDataDynamic.Instance.GetLanguageConfig();
            TextLageuage.text = config.text;

            ScrollPosition = new float[SettingDataDynamic.Instance.languageConfig.Length];
            var count = SettingDataDynamic.Instance.languageConfig.Length - 1;
            // A one-entry list would divide by zero, so count is forced to 1.
            if(count == 0)
            {
                count = 1;
            }
            for (int i = 0; i < SettingDataDynamic.Instance.languageConfig.Length; i++)
            {
                // With three languages, count is 2 and the values are 1, 0.5 and 0, so the first
                // language scrolls to the top.
                ScrollPosition[i] = 1-(float)i / (float)count;
                if (SettingDataDynamic.Instance.languageConfig[i].language == SettingDataDynamic.Instance.languageMode)
                {
                    ScrollRect.verticalNormalizedPosition = ScrollPosition[i];
                }
            }
            
        }

        private void OnEnable()
        {
            // Subscribing in OnEnable and removing in OnDisable keeps the listener only while the
            // panel is shown.
            EventCenter.AddListener(GameEvent.LANGUAGE_CHANGE, this.OnLanguageChange);
        }

        private void OnDisable()
        {
            EventCenter.RemoveListener(GameEvent.LANGUAGE_CHANGE, this.OnLanguageChange);
        }

        private void OnLanguageChange(EventData data)
        {
            TextMusicTitle.text = LocalizationManager.Instance.GetLocalizedString(40200);
            TextSoundTitle.text = LocalizationManager.Instance.GetLocalizedString(40201);
            TextLanguageTitle.text = LocalizationManager.Instance.GetLocalizedString(40202);
        }

        public void OnClose()
        {
            EvtaRio.Library.AudioController.Instance.PlaySound(AudioName.click_02.ToString());
            gameObject.SetActive(false);
        }

        public void OnSound(bool enable)
        {
            // The chosen button shows its pressed sprite and the other its disabled sprite, so the
            // pair reads as a toggle.
            SoundON.image.sprite = enable ? SoundON.spriteState.pressedSprite : SoundON.spriteState.disabledSprite;
            SoundOFF.image.sprite = !enable ? SoundOFF.spriteState.pressedSprite : SoundOFF.spriteState.disabledSprite;
            SettingDataDynamic.Instance.SetSound(enable);
            EvtaRio.Library.AudioController.Instance.PlaySound(AudioName.click_01.ToString());
        }

        public void OnMusic(bool enable)
        {
            EvtaRio.Library.AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            MusicON.image.sprite = enable ? MusicON.spriteState.pressedSprite : MusicON.spriteState.disabledSprite;
            MusicOFF.image.sprite = !enable ? MusicOFF.spriteState.pressedSprite : MusicOFF.spriteState.disabledSprite;
            SettingDataDynamic.Instance.SetMusic(enable);
        }

        public void OnLanguageLast()
        {
            int index = SettingDataDynamic.Instance.GetCurrentLanguageIndex();
            // Already on the first language, so there is no sound and no change.
            if (index == 0)
            {
                return;
            }
            else
            {
                index--;
                // The clamp keeps the index in range even if GetCurrentLanguageIndex returns a
                // value past the end of the list.
                index = Mathf.Clamp(index, 0, SettingDataDynamic.Instance.languageConfig.Length - 1);
                OnLanguage(index);
            }
        }

        public void OnLanguageRight()
        {

            int index = SettingDataDynamic.Instance.GetCurrentLanguageIndex();
            int count = SettingDataDynamic.Instance.languageConfig.Length - 1;

            // Already on the last language, so nothing happens.
            if (count == index)
            {
                return;
            }
            else
            {
                index++;
                index = Mathf.Clamp(index, 0, SettingDataDynamic.Instance.languageConfig.Length - 1);
                OnLanguage(index);
            }
        }

        /// <summary>
        /// Selects the language at index: plays a click, stores the language, updates the label and
        /// arrows, then broadcasts LANGUAGE_CHANGE so listeners, this panel included while enabled,
        /// refresh their text.
        /// </summary>
        public void OnLanguage(int index)
        {
            EvtaRio.Library.AudioController.Instance.PlaySound(AudioName.click_01.ToString());
            var config = SettingDataDynamic.Instance.GetLanguageConfig(index);
            SettingDataDynamic.Instance.SetLanguage(config.language, false);
            TextLageuage.text = config.text;
            LageuageLast.SetActive(true);
            LageuageNext.SetActive(true);
            if (index == 0)
            {
                LageuageLast.SetActive(false);
            }
            else if (SettingDataDynamic.Instance.languageConfig.Length - 1 == index)
            {
                LageuageNext.SetActive(false);
            }
            EventCenter.Notify(GameEvent.LANGUAGE_CHANGE, null);
        }
    }
}
