// Stands in for Unity's engine: ScrollRect (keeps its normalized positions, takes drags) and LayoutElement.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        Vector2 _normalized;

        public float horizontalNormalizedPosition { get { return _normalized.x; } set { _normalized.x = value; } }
        public float verticalNormalizedPosition { get { return _normalized.y; } set { _normalized.y = value; } }

        // A drag moves the view by the pointer's delta over the view's size; nothing moves while disabled.
        public virtual void OnBeginDrag(PointerEventData eventData) { }
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled) return;
            Vector2 size = ((RectTransform)transform).sizeDelta;
            if (size.x > 0) _normalized.x = Mathf.Clamp01(_normalized.x - eventData.delta.x / size.x);
            if (size.y > 0) _normalized.y = Mathf.Clamp01(_normalized.y - eventData.delta.y / size.y);
        }
        public virtual void OnEndDrag(PointerEventData eventData) { }
    }

    public class LayoutElement : UIBehaviour { }
}
