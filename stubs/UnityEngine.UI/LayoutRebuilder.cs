// Stand-in for UnityEngine.UI.LayoutRebuilder: layout groups aren't computed here (sizes and positions are what
// the game and the host set), so a rebuild leaves the layout as it is; it still needs a layout root.
using System;

namespace UnityEngine.UI
{
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (!layoutRoot) throw new ArgumentNullException(nameof(layoutRoot));
        }
    }
}
