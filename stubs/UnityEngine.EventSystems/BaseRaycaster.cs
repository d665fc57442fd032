// Stand-in for UnityEngine.EventSystems.BaseRaycaster: the base of the components that find what a pointer is over.
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour { }
}
