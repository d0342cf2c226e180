// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem, the pointer event data and the handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    /// <summary>Base of the UI components: the Unity messages as overridable methods.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }

        public virtual bool IsActive() { return isActiveAndEnabled; }
    }

    /// <summary>The scene's event system; the first enabled one is <see cref="current"/>.</summary>
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_Systems = new List<EventSystem>();

        public static EventSystem current
        {
            get { return s_Systems.Count > 0 ? s_Systems[0] : null; }
            set
            {
                s_Systems.Remove(value);
                if (value != null) s_Systems.Insert(0, value);
            }
        }

        /// <summary>
        /// Only keeps the list: unlike Unity's EventSystem, this stub does no input processing each
        /// frame.
        /// </summary>
        protected override void OnEnable() { if (!s_Systems.Contains(this)) s_Systems.Add(this); }
        protected override void OnDisable() { s_Systems.Remove(this); }
    }

    public class BaseEventData
    {
        /// <summary>
        /// This stub ignores the event system, which Unity's BaseEventData keeps for its
        /// input-module and selection members.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public GameObject pointerPress { get; set; }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}
