/*
 * Event payload listing the attendant command providers available after a change. The list is
 * stored exactly as given.
 */
using System.Collections.Generic;
using SelfCheckout.Engine.ViewModels.AttendantCommands;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	public class AttendantCommandChange
	{
		public IEnumerable<AttendantCommandProvider> AvailableCommands { get; }

		public AttendantCommandChange(IEnumerable<AttendantCommandProvider> availableCommands)
		{
			AvailableCommands = availableCommands;
		}
	}
}
