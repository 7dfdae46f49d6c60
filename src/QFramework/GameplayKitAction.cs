/*
 * Abstract NodeAction base for gameplay actions that exposes only a protected constructor.
 */
namespace QFramework
{
    public abstract class GameplayKitAction : NodeAction
    {
        protected GameplayKitAction()
        {
        }
    }
}
