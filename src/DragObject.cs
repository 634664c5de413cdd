/*
 * Makes a UI element follow the pointer while dragged and snap back to its starting local position
 * when released, logging each drag phase.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragObject : MonoBehaviour, IBeginDragHandler,IDragHandler, IEndDragHandler
{
    public static string dragText = string.Empty;
    private Vector3 startR;
    private RectTransform r;

    private void Start()
    {
        r = GetComponent<RectTransform>();
        // Captured once, so every drag returns here even if other code moved the element later.
        startR = r.localPosition;
    }


    public void OnBeginDrag(PointerEventData e)
    {
        Debug.Log("OnBegin");
    }

    public void OnDrag(PointerEventData e)
    {
        Debug.Log("OnDragme");
        r.position = e.position;
    }

    public void OnEndDrag(PointerEventData e)
    {
        Debug.Log("OnEnd:");
        Debug.Log(e.pointerDrag.name);
        // Restores the spot saved in Start.
        r.localPosition = startR;
    }
}
