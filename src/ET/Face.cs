/*
 * Enums for player identity, which hand, and whether a hand is main or split.
 */
namespace ET
{
    public enum EPlayerIdentity  //玩家身份
    {
        Makers,
        Player,
    }
    
    public enum EHand
    {
        NONE,
        LEFT,
        RIGHT,
    }
    
    public enum EHandType
    {
        Main,
        Split,
    }
}
