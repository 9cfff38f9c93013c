/*
 * Shows the UI object while a pointer is held on this element and hides it again on release or
 * when the pointer leaves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FingerShowUI : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    public GameObject UI;
    public void OnPointerDown(PointerEventData eventData)
    {
        UI.SetActive(true);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        UI.SetActive(false);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        UI.SetActive(false);
    }
}
