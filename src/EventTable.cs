/// <summary>
/// 事件名称常量定义类
/// 作用：集中管理整个游戏的事件名称，避免拼写错误和事件冲突
/// 功能：提供类型安全的事件名称引用，确保事件发布订阅的一致性
/// </summary>
public class EventTable
{
    #region 构造函数

    /// <summary>
    /// 公共构造函数
    /// </summary>
    public EventTable()
    {
    }

    #endregion

    #region 框架核心事件名称

    /// <summary>
    /// 打开URL事件名称常量
    /// 
    /// 命名规范：EVE_功能名称
    /// </summary>
    public static readonly string EVE_OpenUrl = "EVE_OpenUrl";

    #endregion
}
