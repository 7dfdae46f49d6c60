/*
 * Base for one startup step. Start returns a task that stays pending until Done is called. Ready
 * runs Doing about 100 ms later and, unless TimeOver is -1, calls TimUpDoing and Done(false) if
 * the step is still unfinished when the timeout ends.
 */
using System;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public abstract class BaseStep
{
    private TaskCompletionSource<bool> task = new TaskCompletionSource<bool>();
    private bool isDone;
    public float TimeOver { get => timeOver; set => timeOver = value; }
    private float timeOver = -1;

    public BaseStep() { }
    public BaseStep(float _timeOver)
    {
        timeOver = _timeOver;
    }

    public virtual Task<bool> Start(bool preResult)
    {
        D.Log("Step--开始：" + this);
        Ready(preResult);
        D.Log("Step--等待：" + this);
        return task.Task;
    }

    private async void Ready(bool preResult)
    {
        await UniTask.Delay(100);
        Doing(preResult);
        // TimeOver is read only after Doing returns, so a step may set it inside Doing. With 15,
        // the timeout fires 15000 ms after Doing.
        if (timeOver > -1)
        {
            await UniTask.Delay((int)(timeOver * 1000));
            if (!isDone)
            {
                D.Log("Step--超时：" + this);
                TimUpDoing();
                Done(false);
            }
        }
    }

    protected virtual void TimUpDoing()
    {
    }

    public abstract void Doing(bool preResult);

    public virtual void Done(bool result)
    {
        D.Log("Step--结束：" + this);
        isDone = true;
        // Only the first Done sets the result. A later timeout or second call still logs but
        // leaves the task unchanged.
        if (!task.Task.IsCompleted)
        {
            task.SetResult(result);
        }
    }

}
