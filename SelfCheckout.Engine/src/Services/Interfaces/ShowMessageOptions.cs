using System;

namespace SelfCheckout.Engine.Services.Interfaces
{
	// TimeoutMs, AdditionalMessage, AccessRightId and AuditoryMessage come from the interfaces' copy,
	// which IModalDialogService takes.
	public class ShowMessageOptions : SelfCheckout.Engine.Interfaces.ShowMessageOptions
	{
		public Action<ViewModels.MessageViewModel> BeforeNavigateAction { get; set; }
	}
}
