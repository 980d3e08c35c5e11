/*
 * A ScrollRect whose scrollbars are hidden at Awake. They are shown only while a drag is in
 * progress and hidden again when it ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ToggleScrollRect : ScrollRect
{
    protected override void Awake ()
    {
        ToggleScrollbar(false);
    }
    
    private void ToggleScrollbar(bool active)
    {
        // Either scrollbar may be unassigned, so each one is checked separately.
        if (horizontalScrollbar != null)
        {
            horizontalScrollbar.gameObject.SetActive(active);
        }
 
        if (verticalScrollbar != null)
        {
            verticalScrollbar.gameObject.SetActive(active);
        }
    }
 
    public override void OnBeginDrag (PointerEventData eventData)
    {
        ToggleScrollbar(true);
 
        base.OnBeginDrag(eventData);
    }
 
    public override void OnEndDrag (PointerEventData eventData)
    {
        ToggleScrollbar(false);
 
        base.OnEndDrag(eventData);
    }
}
