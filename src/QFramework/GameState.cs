/*
 * Implements IGameState with a single publicly settable IsStarting flag.
 */
namespace QFramework
{
    public class GameState : IGameState
    {
        public bool IsStarting { get; set; }
    }
}
