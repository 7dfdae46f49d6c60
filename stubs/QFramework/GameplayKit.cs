// Stand-in for QFramework GameplayKit's base classes (library not available here): the bases src/QFramework derives from or creates.
namespace QFramework
{
    public class Controller
    {
    }

    public class GameplayKitObject
    {
    }

    public abstract class NodeAction
    {
    }

    public class GameMode
    {
    }
}
