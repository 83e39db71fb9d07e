/*
 * Plays background music on one AudioSource and shared sound effects on a second one. Both sources
 * are added to a single persistent object reached through Instance. Each play request first checks
 * its mute flag, then asks ResourceLoader to load the clip by name from the music or sound folder,
 * and a callback assigns and plays the clip. The latest music request is kept in
 * RecentPlayedMusicSetting so that turning music back on replays it. loopSetting carries each
 * request's loop flag from PlayMusic to its load callback, and per-object sounds either reuse a
 * caller's AudioSource or get a temporary child object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvtaRio.Library
{
    public class AudioController : MonoBehaviour
    {
        private class MusicSetting
        {
            public MusicSetting(string pName, bool pIsLoop)
            {
                Name = pName;
                IsLoop = pIsLoop;
            }
            public string Name { get; private set; }
            public bool IsLoop { get; private set; }
        }

        public const string MUSIC_PATH = "Audio/Music/";
        public const string SOUND_PATH = "Audio/Sound/";

        /// <summary>
        /// Set even while music is muted, so that SetMusic(true) can replay the last requested
        /// track.
        /// </summary>
        private AudioController.MusicSetting RecentPlayedMusicSetting = null;
        private bool IsMusicMute = false;
        private bool IsSoundMute = false;
        private GameObject ThisController = null;
        private AudioSource AudioMusic = null;
        private AudioSource AudioSound = null;
        private AudioSource assignSound = null;
        /// <summary>
        /// Loop flag keyed by track name; it is written before loading, then read and removed by
        /// OnLoadMusicFinished.
        /// </summary>
        private Dictionary<string, bool> loopSetting = new Dictionary<string, bool>();
        /// <summary>
        /// Sources waiting for a preloaded clip, grouped by sound name; a name's list is emptied
        /// when its load completes but stays in the dictionary.
        /// </summary>
        private Dictionary<string, List<AudioSource>> PreloadSoundParameter = new Dictionary<string, List<AudioSource>>();
        private static AudioController instance = null;
        /// <summary>
        /// Returns the first AudioController found in the scene, or creates one on a new object
        /// kept across scene loads; that component's Awake then adds the two AudioSources.
        /// </summary>
        public static AudioController Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = GameObject.FindObjectOfType<AudioController>();
                }
                if (instance == null)
                {
                    GameObject obj = new GameObject("AudioController");
                    instance = obj.AddComponent<AudioController>();
                    DontDestroyOnLoad(obj);
                }
                return instance;
            }
        }

        private void Awake()
        {
            ThisController = gameObject;
            AudioMusic = ThisController.AddComponent<AudioSource>();
            AudioSound = ThisController.AddComponent<AudioSource>();
            AudioMusic.playOnAwake = false;
            AudioSound.playOnAwake = false;
            AudioMusic.volume = 1f;
            AudioSound.volume = 1f;
            DontDestroyOnLoad(this.gameObject);
        }

        public void SetMusic(bool pIsOn)
        {
            bool currentMute = !pIsOn;
            // Only a real change acts, so calling SetMusic(true) while music is already on does
            // not restart the track.
            if (currentMute != IsMusicMute)
            {
                OnMusicSettingChanged(currentMute);
            }
        }

        private void OnMusicSettingChanged(bool pCurrentIsMute)
        {
            IsMusicMute = pCurrentIsMute;
            if (IsMusicMute)
            {
                StopMusic();
            }
            else
            {
                ReplayMusic();
            }
        }

        public void SetSound(bool pIsOn)
        {
            IsSoundMute = !pIsOn;
        }

        public void PlayMusic(string musicName, bool isloop)
        {
            string name = musicName;

            RecentPlayedMusicSetting = new MusicSetting(name, isloop);
            // Removing and re-adding keeps one flag per name, so a repeat request for the same
            // track overwrites the earlier loop choice.
            if (loopSetting.ContainsKey(name))
            {
                loopSetting.Remove(name);
            }
            loopSetting.Add(name, isloop);

            // When muted, the request is only recorded; unmuting later loads it through
            // ReplayMusic.
            if (IsMusicMute)
                return;
            ResourceLoader.LoadMode loadMode = GetAssetBundleMode(musicName);
            ResourceLoader.LoadFrom(loadMode, MUSIC_PATH, name, OnLoadMusicFinished);
        }

        ResourceLoader.LoadMode GetAssetBundleMode(string musicName)
        {
            return ResourceLoader.LoadMode.RESOURCES;
        }

        void OnLoadMusicFinished(string pMusic, Object pMusicObject)
        {
            // Resets any speed set by SetMusicSpeed, so each newly loaded track starts at normal
            // pitch.
            AudioMusic.pitch = 1;

            AudioClip clip = pMusicObject as AudioClip;
            AudioMusic.clip = clip;
            AudioMusic.Play();
            AudioMusic.loop = loopSetting[pMusic];
            loopSetting.Remove(pMusic);
        }

        public void PreloadSound(string soundName, AudioSource audioSource)
        {
            if (!PreloadSoundParameter.ContainsKey(soundName))
            {
                PreloadSoundParameter.Add(soundName, new List<AudioSource>());
            }
            PreloadSoundParameter[soundName].Add(audioSource);
            ResourceLoader.LoadFrom(ResourceLoader.LoadMode.RESOURCES, SOUND_PATH, soundName, OnPreloadSoundFinished);
        }

        void OnPreloadSoundFinished(string pSound, Object pSoundObject)
        {
            AudioClip clip = pSoundObject as AudioClip;
            // Every source queued under this name gets the same clip, then each one is removed,
            // leaving an empty list for later PreloadSound calls.
            List<AudioSource> sources = PreloadSoundParameter[pSound];
            List<AudioSource> successResult = new List<AudioSource>();
            for (int i = 0; i < sources.Count; i++)
            {
                AudioSource source = sources[i];
                source.clip = clip;
                successResult.Add(source);
            }
            for (int i = 0; i < successResult.Count; i++)
            {
                AudioSource source = successResult[i];
                PreloadSoundParameter[pSound].Remove(source);
            }
        }


        public void PlaySound(string soundName)
        {
            if (IsSoundMute)
                return;
            ResourceLoader.LoadFrom(ResourceLoader.LoadMode.RESOURCES, SOUND_PATH, soundName, OnLoadSharedSoundFinished);
        }

        void OnLoadSharedSoundFinished(string pSound, Object pSoundObject)
        {
            AudioClip clip = pSoundObject as AudioClip;
            AudioSound.clip = clip;
            AudioSound.PlayOneShot(AudioSound.clip);
        }

        public void PlaySoundNotSaveToClip(string soundName)
        {
            if (IsSoundMute)
                return;
            ResourceLoader.LoadFrom(ResourceLoader.LoadMode.RESOURCES, SOUND_PATH, soundName, OnLoadSharedSoundFinishedNotSaveToClip);
        }

        void OnLoadSharedSoundFinishedNotSaveToClip(string pSound, Object pSoundObject)
        {
            AudioClip clip = pSoundObject as AudioClip;
            AudioSound.PlayOneShot(clip);
        }

        public void Play3DSound(AudioSource audioSource, string soundName)
        {
            if (IsSoundMute)
                return;
            // A source whose current clip already has the requested name is replayed without a new
            // load.
            if (audioSource.clip != null && audioSource.clip.name == soundName)
            {
                PlaySoundBySelfClip(audioSource);
                return;
            }
            // The target source is kept in a field because the load callback receives only the
            // name and the loaded object.
            assignSound = audioSource;
            ResourceLoader.LoadFrom(ResourceLoader.LoadMode.RESOURCES, SOUND_PATH, soundName, OnLoadAssignSoundFinished);
        }

        void OnLoadAssignSoundFinished(string pSound, Object pSoundObject)
        {
            AudioClip clip = pSoundObject as AudioClip;
            assignSound.clip = clip;
            PlaySoundBySelfClip(assignSound);
        }

        private void PlaySoundBySelfClip(AudioSource pAudioSource)
        {
            pAudioSource.PlayOneShot(pAudioSource.clip);
        }

        public void CreateAndPlaySound(string soundName)
        {
            if (IsSoundMute)
                return;
            ResourceLoader.LoadFrom(ResourceLoader.LoadMode.RESOURCES, SOUND_PATH, soundName, OnLoadCreateAndPlaySoundFinished);
        }

        void OnLoadCreateAndPlaySoundFinished(string pSound, Object pSoundObject)
        {
            // Each call creates a new child of this controller with its own source, so several of
            // these sounds can overlap; the AudioAutoDestroy component is handed that source.
            GameObject audioObj = new GameObject();
            audioObj.transform.SetParent(gameObject.transform);
            AudioSource audioSource = audioObj.AddComponent<AudioSource>();
            audioSource.clip = pSoundObject as AudioClip;
            audioSource.Play();
            audioObj.AddComponent<AudioAutoDestroy>().audioSource = audioSource;
        }

        public void ReplayMusic()
        {
            if (RecentPlayedMusicSetting != null)
            {
                string name = RecentPlayedMusicSetting.Name;
                PlayMusic(name, RecentPlayedMusicSetting.IsLoop);
            }
        }

        public void StopMusic()
        {
            AudioMusic.clip = null;
            AudioMusic.Stop();
        }

        public void StopSound()
        {
            // The clip is cleared only when something is playing; an idle source is left as it is.
            if (AudioSound.isPlaying)
            {
                AudioSound.Stop();
                AudioSound.clip = null;
            }
        }

        private void Update()
        {
            // Releases the shared source's clip reference once it is no longer playing.
            if (AudioSound.clip != null && !AudioSound.isPlaying)
            {
                AudioSound.clip = null;
            }
        }

        public bool GetMusicMute()
        {
            return IsMusicMute;
        }

        public bool GetSoundMute()
        {
            return IsSoundMute;
        }

        /// <summary>
        /// The pitch holds until the next track loads, because OnLoadMusicFinished resets it to 1.
        /// </summary>
        public void SetMusicSpeed(float speed)
        {
            AudioMusic.pitch = speed;
        }
    }
}
