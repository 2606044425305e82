// Stand-in for the UnityEngine.AI namespace, part of the headless engine stand-in: the game names it
// in `using` only. A namespace with no type does not exist for `using`, hence the marker type.
namespace UnityEngine.AI
{
    internal static class NamespaceMarker
    {
    }
}
