/*
 * Shop product kinds: None is 0, then Coin, Dice, First counting upward.
 */
namespace ET
{
    public enum ShopProductType
    {
        None,
        Coin,
        Dice,
        First,
    }
}
