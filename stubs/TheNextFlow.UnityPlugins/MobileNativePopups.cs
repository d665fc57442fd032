// Stand-in for TheNextFlow's Mobile Native Popups plug-in: OpenAlertDialog shows a native alert with one button,
// the cancel one. There is no device screen here: the alert is logged, and on the next frame its button is
// pressed, so onCancel is called (as the plug-in calls it when the player closes the alert).
using System;
using UnityEngine;

namespace TheNextFlow.UnityPlugins
{
    public static class MobileNativePopups
    {
        public static void OpenAlertDialog(string title, string message, string cancel, Action onCancel)
        {
            Debug.Log("[Alert] " + title + ": " + message + " [" + cancel + "]");
            if (onCancel == null) return;
            Action<float, float> once = null;
            once = (scaled, unscaled) =>
            {
                EngineHost.tickers.Remove(once);
                EngineHost.Guard(onCancel);
            };
            EngineHost.tickers.Add(once);
        }
    }
}
