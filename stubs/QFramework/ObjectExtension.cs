// Stand-in for QFramework's Object extension Instantiate() (library not available here): clones through UnityEngine.Object.Instantiate.
namespace QFramework
{
    public static class ObjectExtension
    {
        public static T Instantiate<T>(this T original) where T : UnityEngine.Object => UnityEngine.Object.Instantiate(original);
    }
}
