// Stand-in for the ET framework's small core singletons and helpers (library not available here): Root, ids, pools, entry event, assembly types, random numbers.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ET
{
    // Holds the process scene (SceneType.Process) that everything else hangs under.
    public class Root : Singleton<Root>
    {
        public Scene Scene { get; } = new Scene(0, SceneType.Process);

        protected override void Dispose() => Scene.Dispose();
    }

    // Published on the root scene once the world is up.
    public struct EntryEvent1 { }

    public class IdGenerater : Singleton<IdGenerater>
    {
        long id;
        long instanceId;

        public long GenerateId() => ++id;

        internal long GenerateInstanceId() => ++instanceId;
    }

    // Entities here are always made fresh; nothing is pooled.
    public class ObjectPool : Singleton<ObjectPool> { }

    // No code of this game takes a coroutine lock.
    public class CoroutineLockComponent : Singleton<CoroutineLockComponent> { }

    // The engine stand-in already installs and drains the main thread's SynchronizationContext.
    public class MainThreadSynchronizationContext : Singleton<MainThreadSynchronizationContext> { }

    public class ListComponent<T> : List<T> { }

    public static class AssemblyHelper
    {
        // Every type of the given assemblies, by full name.
        public static Dictionary<string, Type> GetAssemblyTypes(params Assembly[] assemblies)
        {
            Dictionary<string, Type> types = new Dictionary<string, Type>();
            foreach (Assembly assembly in assemblies)
            {
                foreach (Type type in assembly.GetTypes()) types[type.FullName] = type;
            }
            return types;
        }
    }

    public static class RandomGenerator
    {
        static readonly Random random = new Random();

        // A number from lower up to, but not including, upper.
        public static int RandomNumber(int lower, int upper) => random.Next(lower, upper);
    }
}
