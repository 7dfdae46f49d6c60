using UnityEngine;

/// <summary>
/// Unity场景中全局唯一的单例类
/// 继承自MonoBehaviour，管理Unity组件的单例实例
/// </summary>
/// <typeparam name="T">必须是Unity的Component类型</typeparam>
public abstract class WikiSingleton<T> : MonoBehaviour where T : Component
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // Instance reuses an existing scene object first and creates a new GameObject
                // named after T only when none exists.
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject singleton = new GameObject();
                    singleton.name = typeof(T).Name;
                    instance = singleton.AddComponent<T>();
                }
            }
            return instance;
        }
    }
    protected virtual void Awake()
    {
        // If Instance was read before this Awake, the field already holds this same object, which
        // is kept; only another copy is destroyed.
        if (instance == null || instance == this)
        {
            instance = this as T;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            D.Log("删除？");
            // This destroys the whole GameObject, including any other components on it.
            Destroy(gameObject);
        }
    }
}
