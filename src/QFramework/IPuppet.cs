/*
 * Anything exposing a settable Controller, which callers can read or replace.
 */
namespace QFramework
{
    public interface IPuppet
    {
        Controller Controller { get; set; }
    }
}
