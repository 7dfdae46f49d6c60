// Stand-in for Unity's UnityEngine.PlayerLoop namespace (engine not available here): one of its phase markers, so the namespace exists.
namespace UnityEngine.PlayerLoop
{
    internal struct Initialization { }
}
