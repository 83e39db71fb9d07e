/*
 * The player's settings that change while playing: sound, music and the text language. They are
 * kept in PlayerPrefs, read and applied by Initialization at startup (sound and music to the
 * AudioController, the language by loading its localized text), and saved as each one is set.
 * languageConfig is the list of languages the settings menu pages through, each shown by its own
 * name.
 */
using EvtaRio.Library;
using UnityEngine;
using Client.Event;

public class SettingDataDynamic : Singleton<SettingDataDynamic>
{
    public class LanguageConfig
    {
        public LanguageConfig(Language pLanguage, string pText)
        {
            language = pLanguage;
            text = pText;
        }

        public Language language;
        public string text;
    }

    private const string SOUND_KEY = "Setting_Sound";
    private const string MUSIC_KEY = "Setting_Music";
    private const string LANGUAGE_KEY = "Setting_Language";
    private const string LOCALIZED_TEXT_FILE = "LocalizedText";

    public LanguageConfig[] languageConfig = new LanguageConfig[]
    {
        new LanguageConfig(Language.English, "English"),
        new LanguageConfig(Language.TraditionalChinese, "繁體中文"),
    };

    public bool soundState { get; private set; }
    public bool musicState { get; private set; }
    public Language languageMode { get; private set; }

    public void Initialization()
    {
        SetSound(PlayerPrefs.GetInt(SOUND_KEY, 1) == 1);
        SetMusic(PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1);
        SetLanguage((Language)PlayerPrefs.GetInt(LANGUAGE_KEY, (int)Language.English), false);
    }

    public void SetSound(bool pEnable)
    {
        soundState = pEnable;
        AudioController.Instance.SetSound(pEnable);
        PlayerPrefs.SetInt(SOUND_KEY, pEnable ? 1 : 0);
        PlayerPrefs.Save();
    }

    public void SetMusic(bool pEnable)
    {
        musicState = pEnable;
        AudioController.Instance.SetMusic(pEnable);
        PlayerPrefs.SetInt(MUSIC_KEY, pEnable ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// pNotify raises LANGUAGE_CHANGE; the settings menu passes false and raises it itself.
    /// </summary>
    public void SetLanguage(Language pLanguage, bool pNotify)
    {
        languageMode = pLanguage;
        LocalizationManager.Instance.LoadLocalizedText(LOCALIZED_TEXT_FILE, pLanguage);
        PlayerPrefs.SetInt(LANGUAGE_KEY, (int)pLanguage);
        PlayerPrefs.Save();
        if (pNotify)
        {
            EventCenter.Notify(GameEvent.LANGUAGE_CHANGE);
        }
    }

    public int GetCurrentLanguageIndex()
    {
        int index = System.Array.FindIndex(languageConfig, config => config.language == languageMode);
        return index < 0 ? 0 : index;
    }

    public LanguageConfig GetLanguageConfig()
    {
        return GetLanguageConfig(GetCurrentLanguageIndex());
    }

    public LanguageConfig GetLanguageConfig(int pIndex)
    {
        return languageConfig[pIndex];
    }
}
