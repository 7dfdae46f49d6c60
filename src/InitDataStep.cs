using ET;
using SimpleJSON;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 初始化数据步骤
/// 负责加载和解析游戏数据表
/// </summary>
public class InitDataStep : BaseStep, ILoadStep
{
    /// <summary>
    /// 执行初始化数据加载
    /// </summary>
    /// <param name="preResult">上一步骤的执行结果</param>
    public override void Doing(bool preResult)
    {
        // 开始加载游戏数据
        InitLoadData();
    }

    /// <summary>
    /// 加载游戏数据表
    /// </summary>
    private void InitLoadData()
    {
        // 使用Luban生成的Tables类加载游戏配置数据
        // 通过DataMgr.LoadGameObject加载JSON格式的配置文件并解析为JSONNode
        DataMgr.tables = new Tables(file => JSON.Parse(DataMgr.LoadGameObject<TextAsset>(file ?? "").text));
        // 完成数据加载步骤
        Done(true);
    }
}
