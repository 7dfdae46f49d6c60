using System.Collections.Generic;
using UnityEngine;

// 该类用于在IL2CPP编译模式下AOT编译期间保留泛型代码引用
// IL2CPP是Unity的脚本后端，它会将C#代码转换为C++代码，然后编译为本地代码
// 由于泛型类型的实例化可能在运行时才确定，IL2CPP编译器可能会错过这些引用
// 此类显式地保留这些引用，确保类型在AOT编译时被包含
// - 提供AOT编译时需要保留的程序集列表
// - 充当虚拟引用持有者，防止被自动剥离代码移除
// - 防止代码剥离，特别是在热更新架构中
public class AOTGenericReferences : MonoBehaviour
{
	// {{ AOT assemblies
	public static readonly IReadOnlyList<string> PatchedAOTAssemblyList = new List<string>
	{
		"DOTween.dll",
		"ETCore.dll",
		"Google.Play.Common.dll",
		"Newtonsoft.Json.dll",
		"QFramework.CSharpExtension.dll",
		"QFramework.IOC.dll",
		"QFramework.Pool.dll",
		"QFramework.ResKit.dll",
		"QFramework.Singleton.dll",
		"System.Core.dll",
		"UniTask.dll",
		"UnityEngine.CoreModule.dll",
		"UnityEngine.JSONSerializeModule.dll",
		"mscorlib.dll",
	};
	// }}

	public void RefMethods()
	{
	}
}
