using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

/// <summary>
/// Google Play 购买收据类
/// 
/// 作用：
/// - 提供统一的收据数据结构
/// - 保存产品ID、订单ID、令牌等关键信息
/// </summary>
public class GooglePlayReceipt
{
    /// <summary>
    /// 产品ID
    /// </summary>
    public string productId { get; set; }

    /// <summary>
    /// 订单ID
    /// </summary>
    public string orderId { get; set; }

    /// <summary>
    /// 包名
    /// </summary>
    public string packageName { get; set; }

    /// <summary>
    /// 购买令牌
    /// </summary>
    public string purchaseToken { get; set; }

    /// <summary>
    /// 购买时间
    /// </summary>
    public long purchaseTime { get; set; }

    /// <summary>
    /// 购买状态
    /// </summary>
    public GooglePurchaseState purchaseState { get; set; }
}
