/// <summary>
/// 扑克牌花色类型
/// </summary>
public enum CardColor : int
{
    /// <summary>
    /// Zero is the default, so an unset field reads as None, not a suit.
    /// </summary>
    None = 0,
    Clubs = 1,       // 梅花
    Diamonds = 2,    // 方块
    Hearts = 3,      // 红桃
    Spades = 4       // 黑桃
}
