/*
 * Tells background music apart from sound effects; Music has value 0.
 */
namespace ET
{
    public enum SoundType
    {
        Music,
        Sound,
    }
}
