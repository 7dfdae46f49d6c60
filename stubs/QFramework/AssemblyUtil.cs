// Stand-in for QFramework's AssemblyUtil (library not available here): finds the loaded game assembly, named Assembly-CSharp as Unity names it.
using System;
using System.Reflection;

namespace QFramework
{
    public static class AssemblyUtil
    {
        public static Assembly DefaultCSharpAssembly
        {
            get
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                    if (assembly.GetName().Name == "Assembly-CSharp")
                        return assembly;
                return null;
            }
        }
    }
}
