/*
 * Runs its steps one after another. It awaits each step's task before starting the next and passes
 * it the previous result. The first step receives false whatever the argument, and an empty list
 * returns false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 加载步骤管理器
/// 负责按顺序执行游戏启动时的各个初始化步骤
/// </summary>
public class StepManager : ILoadStep
{
    /// <summary>
    /// 开始执行加载步骤
    /// </summary>
    /// <param name="start">启动参数（未使用）</param>
    /// <returns>一个任务，表示整个加载过程是否成功完成</returns>
    public async Task<bool> Start(bool start)
    {
        // 记录上一步骤的执行结果
        bool preResult = false;
        
        // 按顺序执行所有步骤
        for (int i = 0; i < steps.Count; i++)
        {
            Debug.Log("StepManager--start：" + steps[i]);
            // 等待当前步骤执行完成，并传递上一步骤的结果
            preResult = await steps[i].Start(preResult);
            Debug.Log("StepManager--end：" + steps[i]);
        }
        
        // 返回最后一个步骤的执行结果
        return preResult;
    }

    /// <summary>
    /// 加载步骤列表
    /// </summary>
    public List<BaseStep> steps = new List<BaseStep>();
}
