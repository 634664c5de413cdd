// Stand-in for Unity's event system (UnityEngine.EventSystems): the pointer data and the drag
// handler interfaces through which the host delivers a drag.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public GameObject pointerDrag { get; set; }
	}

	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
