// Stand-in for UnityEngine.EventSystems' BaseEventData and PointerEventData: the event payload
// passed to pointer and drag handlers (built by a host or test that delivers such an event).
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}
}
