/*
 * A loading step that runs asynchronously, takes the previous step's result and returns success.
 */
using System.Threading.Tasks;

public interface ILoadStep
{
    Task<bool> Start(bool preResult);
}
