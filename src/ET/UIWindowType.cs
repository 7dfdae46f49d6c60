/*
 * Kinds of UI window: Normal, Fixed, PopUp and a catch-all Other.
 */
namespace ET
{
    public enum UIWindowType
    {
        Normal,
        Fixed,
        PopUp,
        Other,

    }
}
