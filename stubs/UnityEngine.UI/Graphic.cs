// Stand-in for UnityEngine.UI's Graphic, Image and Text: they hold what the game shows, so a test can read it.
// Nothing is drawn.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        /// <summary>
        /// The cast throws on a plain Transform; Unity gives every Graphic a RectTransform.
        /// </summary>
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public bool resizeTextForBestFit;
        public int fontSize = 14;
    }
}
