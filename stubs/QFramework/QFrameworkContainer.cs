// Stand-in for QFramework's IOC container (library not available here): the game only creates one and never registers or resolves anything.
namespace QFramework
{
    public interface IQFrameworkContainer
    {
    }

    public class QFrameworkContainer : IQFrameworkContainer
    {
    }
}
