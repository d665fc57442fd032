// Stand-in for UnityEngine.UI's Selectable and Button: they hold whether they can be used and, for a button, the
// listeners of its click, so a test can read them and press the button with onClick.Invoke().
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        private Image _image;

        public bool interactable { get; set; } = true;

        // The graphic the selectable tints (set in the Inspector in Unity); by default the Image on its own object.
        public Image image
        {
            get { return _image ? _image : GetComponent<Image>(); }
            set { _image = value; }
        }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        // A copy gets its own event. Listeners added by code are not copied, as in Unity (only ones wired in the
        // Inspector would be, and there are none here).
        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            m_OnClick = new ButtonClickedEvent();
        }
    }
}
