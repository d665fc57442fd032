// Stand-in for UnityEngine.UI.GraphicRaycaster: there is no pointer to cast here; it keeps its settings.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
        public bool ignoreReversedGraphics { get; set; } = true;
    }
}
