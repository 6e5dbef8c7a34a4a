using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Examples")]
[assembly: InternalsVisibleTo("CashRegister.Engine.Tests")]

namespace ValvaFen
{
	internal sealed partial class _INCRPosAutomationEvents_EventProvider
	{
		event _INCRPosAutomationEvents_OnCommandEventHandler _INCRPosAutomationEvents_Event.OnCommand
		{
			add { add_OnCommand(value); }
			remove { remove_OnCommand(value); }
		}

		event _INCRPosAutomationEvents_ReadyStateChangeEventHandler _INCRPosAutomationEvents_Event.ReadyStateChange
		{
			add { add_ReadyStateChange(value); }
			remove { remove_ReadyStateChange(value); }
		}

		// Dispose calls Finalize by name, as the generated event providers do; there is nothing to free.
		private void Finalize()
		{
		}
	}
}
