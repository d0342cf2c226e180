// Stand-in for UnityEngine.UI.ScrollRect: a drag moves the content and raises onValueChanged.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public class ScrollRectEvent : UnityEvent<Vector2> { }

        [SerializeField] private RectTransform m_Content;
        [SerializeField] private RectTransform m_Viewport;
        [SerializeField] private bool m_Horizontal = true;
        [SerializeField] private bool m_Vertical = true;
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>0..1 on each axis: x from the left edge, y from the bottom (content anchored at the view's top left).</summary>
        public Vector2 normalizedPosition
        {
            get
            {
                var view = m_Viewport != null ? m_Viewport : transform as RectTransform;
                if (m_Content == null || view == null) return Vector2.zero;
                var hidden = m_Content.rect.size - view.rect.size;
                var pos = m_Content.anchoredPosition;
                return new Vector2(hidden.x > 0 ? Mathf.Clamp01(-pos.x / hidden.x) : 0f, hidden.y > 0 ? Mathf.Clamp01(1f - pos.y / hidden.y) : 0f);
            }
        }

        public virtual void OnBeginDrag(PointerEventData eventData) { }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
            var delta = eventData.delta;
            if (!m_Horizontal) delta.x = 0;
            if (!m_Vertical) delta.y = 0;
            // The content moves by the raw pointer delta, without bounds. Unity converts the
            // pointer into viewport space, and its default elastic movement damps drags past the
            // content edges.
            m_Content.anchoredPosition += delta;
            m_OnValueChanged.Invoke(normalizedPosition);
        }

        public virtual void OnEndDrag(PointerEventData eventData) { }
    }
}
