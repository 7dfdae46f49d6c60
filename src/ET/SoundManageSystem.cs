/*
 * Runs the game's music and sound effects, with both mute flags kept in PlayerPrefs as 0 or 1.
 * Awake has to run first: it sets the static Instance, reads the flags and creates the SoundRoot
 * object that every clip's object is parented to. Each clip name maps to one cached SoundData with
 * its own AudioSource, filed both by name and by sound type, so muting can reach every clip of one
 * type. Music loops, while effects are scaled by SoundVolume and not played at all while sound is
 * muted.
 */
using ET.Client;
using UnityEngine;

namespace ET
{
    [FriendOf(typeof(SoundManage))]
    public static class SoundManageSystem
    {
        /// <summary>
        /// Reads both mute flags back from PlayerPrefs; the background music loops unless music is
        /// muted.
        /// </summary>
        public static void Awake(this SoundManage self)
        {
            SoundManage.Instance = self;
            // A flag never saved reads as 0, so music and sound start unmuted on the first run.
            self.MusicMute = PlayerPrefs.GetInt(SoundManage.PlayerPrefsMusicMute, 0) == 1;
            self.SoundMute = PlayerPrefs.GetInt(SoundManage.PlayerPrefsSoundMute, 0) == 1;
            self.soundRoot = new GameObject("SoundRoot").transform;
            if (!self.MusicMute)
            {
                self.PlayMusic(SoundNames.bg_music);
            }
        }

        /// <summary>
        /// Each clip gets one SoundData under soundRoot, made on first use and reused after.
        /// </summary>
        private static SoundData GetSoundData(this SoundManage self, string name, SoundType soundType)
        {
            // The cache is keyed by name alone, so a name first made as Music keeps that type even
            // when later asked for as Sound.
            if (!self.m_clips.TryGetValue(name, out SoundData soundData))
            {
                GameObject go = new GameObject(name);
                go.transform.SetParent(self.soundRoot);
                soundData = go.AddComponent<SoundData>();
                soundData.audio = go.GetComponent<AudioSource>();
                soundData.audio.clip = DataMgr.LoadGameObject<AudioClip>(name);
                soundData.Sound = soundType;
                self.m_clips.Add(name, soundData);
                // This indexer needs allClips to hold an entry for the type already.
                self.allClips[soundType].Add(name, soundData);
            }
            return soundData;
        }

        private static void PlayMusic(this SoundManage self, string name)
        {
            SoundData soundData = self.GetSoundData(name, SoundType.Music);
            soundData.isLoop = true;
            soundData.audio.loop = true;
            soundData.audio.Play();
        }

        public static void PlayClip(this SoundManage self, string name, float volume)
        {
            if (self.SoundMute)
            {
                return;
            }
            SoundData soundData = self.GetSoundData(name, SoundType.Sound);
            // For example, a volume of 0.5 with SoundVolume 0.8 plays at 0.4.
            soundData.Volume = volume * self.SoundVolume;
            // One source per name means replaying an effect restarts it rather than layering a
            // second copy.
            soundData.audio.Play();
        }

        /// <summary>
        /// Muting stops the music; unmuting starts its loop again.
        /// </summary>
        public static void SwitchMusicMute(this SoundManage self)
        {
            self.MusicMute = !self.MusicMute;
            PlayerPrefs.SetInt(SoundManage.PlayerPrefsMusicMute, self.MusicMute ? 1 : 0);
            // Save writes the flag straight away rather than waiting for the app to quit.
            PlayerPrefs.Save();
            if (self.MusicMute)
            {
                foreach (SoundData soundData in self.allClips[SoundType.Music].Values)
                {
                    // Every music clip made so far is stopped, not only bg_music.
                    soundData.audio.Stop();
                }
            }
            else
            {
                self.PlayMusic(SoundNames.bg_music);
            }
        }

        /// <summary>
        /// Muting silences the sounds still playing; later clips are not played at all.
        /// </summary>
        public static void SwitchSoundMute(this SoundManage self)
        {
            self.SoundMute = !self.SoundMute;
            PlayerPrefs.SetInt(SoundManage.PlayerPrefsSoundMute, self.SoundMute ? 1 : 0);
            PlayerPrefs.Save();
            foreach (SoundData soundData in self.allClips[SoundType.Sound].Values)
            {
                // Only clips made so far are muted; while the flag is on, PlayClip returns before
                // any new one is made.
                soundData.Mute = self.SoundMute;
            }
        }
    }
}
