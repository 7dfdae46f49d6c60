/*
 * Bootstraps the game from one persistent object. The first Awake keeps it across scenes and
 * starts InitAsync. InitAsync initializes DOTween and ResKit, allocates the shared loader, and
 * runs the asset and data steps in order. Only then does it build the ET world and publish the
 * entry event. Update and LateUpdate tick the world every frame.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using ET;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using QFramework;

/// <summary>
/// 游戏入口类
/// </summary>
public class GameEntrance : WikiSingleton<GameEntrance>
{
    /// <summary>
    /// 游戏是否初始化
    /// </summary>
    public static bool isInit = false;

    /// <summary>
    /// 脚本初始化时执行
    /// </summary>
    private void Awake()
    {
        base.Awake();
        // isInit is static, so any later copy of this object is destroyed at once and never starts
        // a second initialization.
        if (isInit is false)
        {
            isInit = true;
            DontDestroyOnLoad(gameObject);
            //设置加载优先级为低于正常
            Application.backgroundLoadingPriority = ThreadPriority.BelowNormal;
            //设置屏幕常亮
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            InitAsync().ToCoroutine();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// 异步初始化方法
    /// </summary>
    private async UniTask InitAsync()
    {
        //重要：DOTween是第三方的，需要自己初始化
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        await ResKit.InitAsync();
        // The loader must exist before the steps run, because InitDataStep loads its config files
        // through DataMgr.LoadGameObject.
        DataMgr.resLoader = ResLoader.Allocate();
        StepManager stepManager = new StepManager();
        stepManager.steps.Add(new GetBigABStep());
        stepManager.steps.Add(new InitDataStep());
        // StepManager ignores this argument. InitWorld runs after both steps finish, even if a
        // step ended by timeout.
        await stepManager.Start(true);
        InitWorld();
    }

    /// <summary>
    /// 世界初始化
    /// </summary>
    private void InitWorld()
    {
        AppDomain.CurrentDomain.UnhandledException += (_, e) =>
        {
            Log.Error(e.ExceptionObject.ToString());
        };
        ETTask.ExceptionHandler += Log.Error;

        World.AddSingleton<MainThreadSynchronizationContext>();

        World.AddSingleton<TimeInfo>();
        World.AddSingleton<ETLogger>().ILog = new UnityLogger();
        World.AddSingleton<ObjectPool>();
        World.AddSingleton<IdGenerater>();
        World.AddSingleton<EventSystem>();

        World.AddSingleton<TimerComponent>();
        World.AddSingleton<CoroutineLockComponent>();
        World.AddSingleton<Root>();

        var assembly = QFramework.AssemblyUtil.DefaultCSharpAssembly;

        // Every type of the default assembly is registered before Publish, so handlers defined
        // there are known when EntryEvent1 is sent.
        var types = AssemblyHelper.GetAssemblyTypes(assembly);
        EventSystem.Instance.Add(types);

        EventSystem.Instance.Publish(Root.Instance.Scene, new EntryEvent1());
    }

    /// <summary>
    /// 更新方法，用于处理框架逻辑
    /// </summary>
    private void Update()
    {
        World.Update();
    }

    /// <summary>
    /// 延迟更新方法
    /// </summary>
    private void LateUpdate()
    {
        World.LateUpdate();
        World.FrameFinishUpdate();
    }

    /// <summary>
    /// 应用程序退出时执行
    /// </summary>
    private void OnApplicationQuit()
    {
        ET.World.Close();
    }
}
