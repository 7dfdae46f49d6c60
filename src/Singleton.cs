/*
 * Plain-class singleton. The first read of Instance builds T with its parameterless constructor
 * and calls InitSingleton once, and later reads return the same object.
 */
using System;//引用C#系统基础命名空间

/// <summary>
/// 单例类基类
/// 实现单例模式
/// </summary>
/// <typeparam name="T">继承自Singleton的具体类型</typeparam>
public abstract class Singleton<T> where T : Singleton<T>, new()
{
    private static T ms_instance = null;

    public static T Instance
    {
        get
        {
            if (ms_instance == null)
            {
                ms_instance = new T();
                ms_instance.InitSingleton();
            }
            return ms_instance;
        }
    }

    /// <summary>
    /// 初始化单例实例
    /// 子类可以重写以实现自定义初始化逻辑
    /// </summary>
    protected virtual void InitSingleton()
    {
    }
}
