/*
 * Holds the sound manager's state as a Scene component: a static Instance, PlayerPrefs key names
 * for the music and sound mute flags, a root transform, and SoundData lookups keyed by string. The
 * awake system passes startup to SoundManageSystem.Awake, and allClips starts with empty Music and
 * Sound maps so lookups by those two types find an entry.
 */
using System.Collections.Generic;

namespace ET
{
    [ObjectSystem]
    public class SoundManageAwakeSystem : AwakeSystem<SoundManage>
    {
        protected override void Awake(SoundManage self)
        {
            SoundManageSystem.Awake(self);
        }
    }
    
    [EnableMethod]
    [ComponentOf(typeof(Scene))]
    public class SoundManage : Entity, IAwake
    {
        [StaticField]
        public static SoundManage Instance = null;
        /// <summary>
        /// These strings are PlayerPrefs keys, so changing them loses players' saved mute settings.
        /// </summary>
        public const string PlayerPrefsMusicMute = "BlackJackMusicMute";
        public const string PlayerPrefsSoundMute = "BlackJackSoundMute";
        
        public UnityEngine.Transform soundRoot;
        
        public float SoundVolume = 1;

        public bool MusicMute;

        public bool SoundMute;

        public Dictionary<string, SoundData> m_clips = new Dictionary<string, SoundData>();
        // 按类型管理音效
        public Dictionary<SoundType, Dictionary<string, SoundData>> allClips = new Dictionary<SoundType, Dictionary<string, SoundData>>()
        {
            {SoundType.Music, new Dictionary<string, SoundData>()},
            {SoundType.Sound, new Dictionary<string, SoundData>()}
        };

        public Dictionary<string, SoundData> abSounds = new Dictionary<string, SoundData>();
    } 
}
