/*
 * Declares an empty class that has no members, state or behavior.
 */
namespace QFramework
{
    public class GameplayKitComponent
    {
    }
}
