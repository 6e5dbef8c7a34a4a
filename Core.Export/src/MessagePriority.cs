/*
 * Message priority levels, where a lower number means a higher priority.
 */
namespace Core.Export {
	public enum MessagePriority {
		Highest = 1,
		High = 2,
		Medium = 3,
		Low = 4,
		Lowest = 5
	}
}
