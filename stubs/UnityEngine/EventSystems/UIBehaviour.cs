// Stand-in for UnityEngine.EventSystems.UIBehaviour, part of the headless engine stand-in: the base
// of the UI components. The game names this namespace in `using` only.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
