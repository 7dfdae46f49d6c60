/*
 * Constants naming sounds; bg_music holds the background music sound's name.
 */
namespace ET.Client
{
    public class SoundNames
    {
        public const string bg_music = "背景音效";
    }
}
