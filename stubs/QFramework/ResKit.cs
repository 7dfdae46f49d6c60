// Stand-in for QFramework's ResKit (asset-bundle system not available here): nothing to prepare, so InitAsync completes at once.
using System.Threading.Tasks;

namespace QFramework
{
    public static class ResKit
    {
        public static Task InitAsync() => Task.CompletedTask;
    }
}
