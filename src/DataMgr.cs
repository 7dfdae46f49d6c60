/*
 * Static holder for the shared resource loader and config tables, with helpers that parse JSON and
 * load assets. resLoader must be assigned before either load overload runs.
 */
using ET;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using QFramework;

public class DataMgr
{
    private static List<string> loadedABStringName = new List<string>();
    public static QFramework.ResLoader resLoader;
    public static Tables tables;
    /// <summary>
    /// Bean Json String Convert
    /// </summary>
    public static T UnityDeserialize<T>(string json) where T : new()
    {
        // On a parse failure, the default instance built here is returned instead of throwing,
        // after the input and the exception are logged.
        T bean = new T();
        try
        {
            bean = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }
        catch (Exception e)
        {
            Debug.LogError("解析json出错：" + json);
            Debug.LogError("解析json出错 --- " + e);
        }
        return bean;
    }




    public static void LoadGameObject<T>(string filename, Action<T> complete, bool clone = false) where T : UnityEngine.Object
    {
        var isComplete = false;
        try
        {
            // Cloned asset names are recorded once each, so repeated clone loads add no
            // duplicates.
            if (clone && !loadedABStringName.Contains(filename))
            {
                loadedABStringName.Add(filename);
            }
            var obj = resLoader.LoadSync<T>(filename);
            if (clone)
            {
                obj = obj.Instantiate();
            }
            // This is set before complete is invoked. If the callback itself throws, the catch
            // block logs the error but does not call it a second time with null.
            isComplete = true;
            complete(obj);
        }
        catch (Exception e)
        {
            if (!isComplete)
            {
                complete(null);
            }
            D.LogError("加载AB错误来自DataMgr.LoadGameObject:" + filename
            + ":" + e);
        }
    }

    /// <summary>
    /// Syn Load GameObject
    /// </summary>
    public static T LoadGameObject<T>(string filename) where T : UnityEngine.Object
    {
        // Any load failure, including resLoader still being null, returns null without logging.
        try
        {
            return resLoader.LoadSync<T>(filename);
        }
        catch (Exception)
        {
            return null;
        }
    }
}
