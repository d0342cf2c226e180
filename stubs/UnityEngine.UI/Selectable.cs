// Stand-in for UnityEngine.UI's controls (Selectable, Button, InputField, Slider): they keep their state and raise their events.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>A control: takes the press (as Unity's does) and is interactable unless it or a CanvasGroup above it says not.</summary>
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !group.interactable) return false;
                    if (group.ignoreParentGroups) return true;
                }
            return true;
        }

        /// <summary>
        /// Pressing does nothing here. Unity's Selectable.OnPointerDown selects the object in the
        /// EventSystem and changes its visual state.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public class SubmitEvent : UnityEvent<string> { }

        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private int m_CharacterLimit;
        [SerializeField] private Text m_TextComponent;
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        /// <summary>Cut to characterLimit; a change shows in textComponent and raises onValueChanged.</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
                if (m_Text == value) return;
                m_Text = value;
                if (m_TextComponent != null) m_TextComponent.text = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = value; } }
        public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
        /// <summary>
        /// Nothing in this stub ever raises onEndEdit. Unity raises it when editing of the field
        /// ends.
        /// </summary>
        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } set { m_OnEndEdit = value; } }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        /// <summary>
        /// Setting minValue or maxValue here leaves value unchanged. Unity's setters clamp value
        /// into the new range and can raise onValueChanged.
        /// </summary>
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; } }

        /// <summary>Clamped to [minValue, maxValue]; a change raises onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == v) return;
                m_Value = v;
                m_OnValueChanged.Invoke(v);
            }
        }

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
    }
}
