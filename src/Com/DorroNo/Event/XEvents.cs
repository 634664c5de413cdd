/*
 * Declares a listener interface and a matching delegate, both taking an XEvent.
 */
using UnityEngine;


namespace Com.DorroNo.Event
{
	public interface IXEventListener
	{
		void OnXEvent(XEvent eventObject);
	}

	public delegate void XEventSubscriber(XEvent eventObject);
}
