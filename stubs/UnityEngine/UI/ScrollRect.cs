// Stands in for Unity's engine: ScrollRect (keeps its normalized positions, takes drags) and LayoutElement.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        Vector2 _normalized;

        public float horizontalNormalizedPosition { get { return _normalized.x; } set { _normalized.x = value; } }
        public float verticalNormalizedPosition { get { return _normalized.y; } set { _normalized.y = value; } }
        // The horizontal scrollbar follows the view both ways: a drag starts where the bar stands and moves it.
        public Scrollbar horizontalScrollbar { get; set; }

        // A drag moves the view by the pointer's delta over the view's size; nothing moves while disabled.
        // Elastic, as Unity's default: while dragged the view may go past its ends (a list pulled down past
        // its top reads above 1); let go, it comes back within them.
        public virtual void OnBeginDrag(PointerEventData eventData) { if (horizontalScrollbar != null) _normalized.x = horizontalScrollbar.value; }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled) return;
            Vector2 size = ((RectTransform)transform).sizeDelta;
            if (size.x > 0) _normalized.x -= eventData.delta.x / size.x;
            if (size.y > 0) _normalized.y -= eventData.delta.y / size.y;
            if (horizontalScrollbar != null) horizontalScrollbar.value = _normalized.x;
        }
        public virtual void OnEndDrag(PointerEventData eventData) { _normalized = new Vector2(Mathf.Clamp01(_normalized.x), Mathf.Clamp01(_normalized.y)); }
    }

    public class LayoutElement : UIBehaviour { }
}
