using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameSupport
{
    public static class GameSupportUI
    {
        // A popup opens by scaling up to startScale (timeStart, Ease.OutBack) and settling at realScale (timeStart2),
        // and closes by scaling to endScale (timeClose); its black backdrop fades in to fadeAmount over timeFade.
        public const float startScale = 1.05f;
        public const float realScale = 1f;
        public const float endScale = 0f;
        public const float timeStart = 0.3f;
        public const float timeStart2 = 0.1f;
        public const float timeClose = 0.2f;
        public const float fadeAmount = 0.7f;
        public const float timeFade = 0.3f;

        // An IAP coin or gem effect is flying.
        public static bool playingEffectIAP;

        // A notched iPhone, whose wide screen moves the buttons near its edges.
        public static bool IsIPhoneX
        {
            get { return Application.platform == RuntimePlatform.IPhonePlayer && (float)Screen.width / Screen.height > 2f; }
        }

        public static void OnSetAlphaImage(this Image image, float alpha)
        {
            Color color = image.color;
            color.a = alpha;
            image.color = color;
        }

        // "RRGGBBAA", e.g. "649C1CFF".
        public static Color HexToColor(string hex)
        {
            float r = int.Parse(hex.Substring(0, 2), NumberStyles.HexNumber) / 255f;
            float g = int.Parse(hex.Substring(2, 2), NumberStyles.HexNumber) / 255f;
            float b = int.Parse(hex.Substring(4, 2), NumberStyles.HexNumber) / 255f;
            float a = int.Parse(hex.Substring(6, 2), NumberStyles.HexNumber) / 255f;
            return new Color(r, g, b, a);
        }

        public static void OnLoadNextScene(int sceneIndex)
        {
            SceneManager.LoadScene(sceneIndex);
        }
    }
}
