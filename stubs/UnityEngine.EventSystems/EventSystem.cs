// Stand-in for UnityEngine.EventSystems.EventSystem: there is no pointer here, so it dispatches nothing; it is the
// current event system while enabled (as in Unity) and keeps its drag threshold.
namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; private set; }

        public int pixelDragThreshold = 10;

        private void OnEnable()
        {
            if (current == null) current = this;
        }

        private void OnDisable()
        {
            if (current == this) current = null;
        }
    }
}
