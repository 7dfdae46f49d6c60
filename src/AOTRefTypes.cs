using UnityEngine;

// AOT类型引用保护 - 防止IL2CPP裁剪
// - 确保在IL2CPP编译后继续保留该这些类型以及其成员
// - 通过直接引用核心类型和对象，防止IL2CPP的代码剥离机制
// - 必须在IL2CPP环境中始终保持可访问的类型（如ET框架定制类型）
// - 无法通过GetComponent等常规方式间接访问的类型

/// <summary>
/// 类型引用修复类，避免IL2CPP代码裁剪问题
/// 确保所有必要类型都被保留
/// </summary>
internal class AOTRefTypes
{
    /// <summary>
    /// 创建所有需要保留的引用
    /// </summary>
	public void AOTRefs()
	{
        // ET框架核心类型保护
		// 列表组件类型
		new ET.ListComponent<ET.ETTask>();
		// 计时器类型
		new ET.TimerAction();
		// 动画组件和粒子系统保护
		new UnityEngine.Animator();
		// Constructing these types here keeps IL2CPP stripping from removing them; the method only
		// needs to be compiled, and is never expected to run for its result.
		new UnityEngine.ParticleSystem();
        // Shader相关保护
		_ = new UnityEngine.Material(Shader.Find("Hidden/ASESShaderSelectorUnlit"));
	}
}
