/*
 * GameplayKitObject subclass whose only member is an empty public constructor.
 */
namespace QFramework
{
    public class Actor: GameplayKitObject
    {
        public Actor()
        {
        }
    }
}
