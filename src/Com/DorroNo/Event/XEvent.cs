namespace Com.DorroNo.Event
{
	/// <summary>
	/// The event object handed to an IXEventListener or an XEventSubscriber.
	/// </summary>
	public class XEvent
	{
	}
}
