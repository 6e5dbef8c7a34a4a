/*
 * Payment entry: add tenders by type or selector, optionally hiding payment messages, begin and
 * end payment entry, and report whether payment is being handled.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public interface IPaymentService
	{
		Task<AddTenderResult> AddPaymentByTenderType(string tenderType, bool hidePaymentMessages = false);
		Task<AddTenderResult> AddPaymentByTenderSelector(string tenderSelector, bool hidePaymentMessages = false);

		Task<bool> BeginEnteringPayment();
		Task EndEnteringPayment();

		bool HandlingPayment { get; }
	}
}
