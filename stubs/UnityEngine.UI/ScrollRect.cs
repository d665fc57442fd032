// Stand-in for UnityEngine.UI's ScrollRect and Scrollbar: nothing scrolls on screen, but the scroll position is
// kept, and a scroll view and its vertical scrollbar follow each other as in Unity (1 is the top, 0 the bottom).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
        private Scrollbar _verticalScrollbar;
        private float _verticalNormalizedPosition = 1f;

        public Scrollbar verticalScrollbar
        {
            get { return _verticalScrollbar; }
            set
            {
                if (_verticalScrollbar && _verticalScrollbar.scrollRect == this) _verticalScrollbar.scrollRect = null;
                _verticalScrollbar = value;
                if (value)
                {
                    value.scrollRect = this;
                    value.SetValueOnly(_verticalNormalizedPosition);
                }
            }
        }

        public float verticalNormalizedPosition
        {
            get { return _verticalNormalizedPosition; }
            set
            {
                _verticalNormalizedPosition = Mathf.Clamp01(value);
                if (_verticalScrollbar) _verticalScrollbar.SetValueOnly(_verticalNormalizedPosition);
            }
        }

        internal void SetPositionOnly(float value) { _verticalNormalizedPosition = value; }
    }

    public class Scrollbar : Selectable
    {
        private float _value;
        internal ScrollRect scrollRect;

        public float value
        {
            get { return _value; }
            set
            {
                _value = Mathf.Clamp01(value);
                if (scrollRect && scrollRect.verticalScrollbar == this) scrollRect.SetPositionOnly(_value);
            }
        }

        internal void SetValueOnly(float v) { _value = v; }
    }
}
