using System;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public class ShowMessageOptions
	{
		public int? TimeoutMs { get; set; }

		public string AdditionalMessage { get; set; }

		public string AccessRightId { get; set; }

		public AuditoryInformationType? AuditoryMessage { get; set; }

		public Action<ViewModels.MessageViewModel> BeforeNavigateAction { get; set; }
	}
}
