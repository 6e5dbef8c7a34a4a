/*
 * Engine event that opens a weight reconcile. It implements IEvent rather than SecurityScaleEvent,
 * so it never passes through the security scale visitor. Every payload property is settable and
 * optional.
 */
using Core.Types;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;


namespace SelfCheckout.SecurityScale.Interfaces.Events
{
	public class WeightReconcileBeginEvent : IEvent
	{
		public Article Article { get; set; }
		public decimal? ArticleWeight { get; set; }
		public Decimal3? ArticleQuantity { get; set; }
		public string Message { get; set; }
		public object[] MessageArgs { get; set; }
		public AuditoryInformationType? AuditoryMessage { get; set; }

		public string EventName => nameof(WeightReconcileBeginEvent);
		/// <summary>
		/// A null Message interpolates as empty, giving "Begin Weight Reconcile: " with nothing
		/// after it.
		/// </summary>
		public string AdditionalLogInfo => $"Begin Weight Reconcile: {Message}";
	}
}
