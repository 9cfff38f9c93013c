// Stands in for the ScrollSnap asset (a paged scroll view whose pages are LayoutElements): Push
// adds an element as the last page, Pop takes the last page off and destroys it. It snaps nothing.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrollSnap : MonoBehaviour
{
    List<LayoutElement> pages = new List<LayoutElement>();

    public void PushLayoutElement(LayoutElement element)
    {
        pages.Add(element);
    }

    public void PopLayoutElement()
    {
        if (pages.Count == 0)
            return;
        LayoutElement last = pages[pages.Count - 1];
        pages.RemoveAt(pages.Count - 1);
        Destroy(last.gameObject);
    }
}
