// Stand-in for UnityEngine.EventSystems.BaseEventData and PointerEventData: the data a pointer handler is given.
// Nothing here makes pointer events; a test that plays a touch calls the game's handler with one.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        private readonly EventSystem m_EventSystem;

        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }

        internal EventSystem eventSystem { get { return m_EventSystem; } }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }
}
