/*
 * Exposes a settable IsStarting flag for whether a game is starting.
 */
namespace QFramework
{
    public interface IGameState
    {
        bool IsStarting { get; set; }
    }
}
