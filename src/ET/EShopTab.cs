/*
 * Two shop tabs, Coin and Dice, with implicit values 0 and 1.
 */
namespace ET
{
    public enum EShopTab
    {
        Coin,
        Dice
    }
}
