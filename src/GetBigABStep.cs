using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 获取大包资源的加载步骤
/// 实现ILoadStep接口，作为游戏启动流程中的一个步骤
/// </summary>
public class GetBigABStep : BaseStep, ILoadStep
{
    /// <summary>
    /// 执行步骤操作
    /// </summary>
    /// <param name="preResult">上一个步骤的执行结果</param>
    public override void Doing(bool preResult)
    {
        // 设置超时时间为15秒
        TimeOver = 15;
        // The 15 s timeout only applies if Done has not been called within that time; here Done
        // runs right away.
        GetBigAB();
    }

    /// <summary>
    /// 步骤执行完成回调
    /// </summary>
    /// <param name="result">执行结果，true表示成功，false表示失败</param>
    public override void Done(bool result)
    {
        // Overrides must call base.Done, or the awaiting StepManager never resumes.
        base.Done(result);
    }

    /// <summary>
    /// 超时时执行的操作
    /// </summary>
    protected override void TimUpDoing()
    {
        Debug.LogError("加载错误 TimUpDoing");
    }


    /// <summary>
    /// 直接标记步骤完成
    /// </summary>
    private void GetBigAB()
    {
        try
        {
            // Completes synchronously with success, so InitDataStep always receives preResult
            // true.
            Done(true);
        }
        catch (Exception)
        {
            // 静默处理异常，仍然标记为完成
            Done(true);
        }
    }
}
