/*
 * Event carrying a name and extra text for logging.
 */
namespace SelfCheckout.Engine.Interfaces.Events
{
	public interface IEvent
	{
		string EventName { get; }

		string AdditionalLogInfo { get; }
	}
}
