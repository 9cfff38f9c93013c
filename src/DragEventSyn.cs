/*
 * Decides for each drag whether the inner ScrollRect on this object or an outer ScrollRect handles
 * it, using the first frame's delta. For the length of the gesture it disables the side that
 * loses, together with AutoCenter's scrollRects, and OnEndDrag turns all of them back on. When the
 * outer view owned the drag, PosChange snaps its scrollbar to one of three pages (0, 0.5, 1)
 * through AutoCenter's target fields and resets the pull-to-refresh of the page it leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class DragEventSyn : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler{    
	public ScrollRect anotherScrollRect;
	public Scrollbar m_Scrollbar;
	private AutoCenter autoCenter;

	private ScrollRect thisScrollRect;
	private bool onMove = false;
	private bool isSelf;
	private float _beginValue;
	/// <summary>
	/// Scrollbar distance a drag must exceed before the page changes.
	/// </summary>
	public float DISTANCE= 0.085f ;

	public UI_PullToLoadBase[] lists;
	
	void Awake() {        
		thisScrollRect = GetComponent<ScrollRect>();
		if(anotherScrollRect == null) {
			// GetComponentsInParent includes this object's own ScrollRect at index 0, so index 1
			// is the nearest ancestor one; with fewer than two the lookup throws.
			anotherScrollRect = GetComponentsInParent<ScrollRect>()[1];
		}
		autoCenter = anotherScrollRect.GetComponent<AutoCenter>();
	}    
	public void OnBeginDrag(PointerEventData eventData)    {
		_beginValue = m_Scrollbar.value;
		
		if (!onMove) {
			// When |x| equals |y|, as with a zero delta, the drag stays with this inner list.
			if(Mathf.Abs(eventData.delta.x) <= Mathf.Abs(eventData.delta.y)) {
				isSelf = true;
				onMove = true;
				for (int i=0; i<autoCenter.scrollRects.Length; i++) {
					autoCenter.scrollRects[i].enabled = isSelf;
				}
				anotherScrollRect.enabled = !isSelf;
				thisScrollRect.OnBeginDrag(eventData);
			} else if(Mathf.Abs(eventData.delta.x) > Mathf.Abs(eventData.delta.y)) {
				
				onMove = true;
				isSelf = false;
				for (int i=0; i<autoCenter.scrollRects.Length; i++) {
					autoCenter.scrollRects[i].enabled = isSelf;
				}
				anotherScrollRect.enabled = !isSelf;
				anotherScrollRect.OnBeginDrag (eventData);
			}
		}
	}
	
	public void OnDrag(PointerEventData eventData)    {
		if(!isSelf) {
			anotherScrollRect.OnDrag (eventData);
		}
	}
	
	public void OnEndDrag(PointerEventData eventData)    {
		if (!isSelf) {
			anotherScrollRect.OnEndDrag (eventData);
			PosChange ();
		}
		Delay ();
	}
	
	
	
	private void Delay() {
		onMove = false;
		for (int i=0; i<autoCenter.scrollRects.Length; i++) {
			autoCenter.scrollRects[i].enabled = true;
		}
		anotherScrollRect.enabled = true;
	}
	
	public void PosChange ()
	{
		// The change is measured from the raw start value, before it is snapped below. For
		// example, start 0.3 and end 0.45 give 0.15. The start snaps to 0.5, and since 0.15 >
		// 0.085 and is positive, the target becomes page 1 and lists[1] is reset.
		float changValue =  m_Scrollbar.value - _beginValue;
		
		if (_beginValue <= 0.25)
			_beginValue = 0;
		else if (_beginValue <= 0.75 && _beginValue > 0.25)
			_beginValue = 0.5f;
		else if (_beginValue <= 1 && _beginValue > 0.75)
			_beginValue = 1;
			
		if (_beginValue == 0) {
			// There is no Abs here, so a negative drag from the first page always stays on page 0.
			if (changValue <= DISTANCE)
				autoCenter.mTargetValue = 0;
			else
			{
				autoCenter.mTargetValue = 0.5f;
				lists[0].pullToRefresh.ReSet();
			}
				
		}
		else if (_beginValue == 0.5) {
			if (Mathf.Abs(changValue) <= DISTANCE)
				autoCenter.mTargetValue = 0.5f;
			else if (changValue >= 0) {
				autoCenter.mTargetValue = 1;
				lists[1].pullToRefresh.ReSet();
			}
			else {
				autoCenter.mTargetValue = 0;
				lists[1].pullToRefresh.ReSet();
			}
		}
		else if (_beginValue == 1) {
			if (Mathf.Abs(changValue) <= DISTANCE)
				autoCenter.mTargetValue = 1;
			else if (changValue < 0)
			{
				autoCenter.mTargetValue = 0.5f;
				lists[2].pullToRefresh.ReSet();
			}
		}
		// These two writes run for every outer drag, whichever branch set mTargetValue, or if none
		// did.
		autoCenter.mNeedMove = true;
		autoCenter.mMoveSpeed = 0;
	}
}
