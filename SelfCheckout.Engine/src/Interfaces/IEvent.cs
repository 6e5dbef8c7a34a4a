/*
 * Contract for events: a name plus extra text for log entries.
 */
namespace SelfCheckout.Engine.Interfaces
{
	public interface IEvent
	{
		string EventName { get; }
		string AdditionalLogInfo { get; }
	}
}
