/*
 * Payment entry contract: a payment can be added from an entity, tender type, tender selector or
 * barcode, each returning AddTenderResult asynchronously.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister
{
    public interface IPaymentService
    {
        bool HandlingPayment { get; }

        Task<AddTenderResult> AddPayment(Entities.Payment payment);

        /// <summary>
        /// hidePaymentMessages defaults to false in each of the three string-based overloads.
        /// </summary>
        Task<AddTenderResult> AddPaymentByTenderType(string tenderType, bool hidePaymentMessages = false);

        Task<AddTenderResult> AddPaymentByTenderSelector(string tenderSelector, bool hidePaymentMessages = false);

        Task<AddTenderResult> AddPaymentByBarcode(string barcode, bool hidePaymentMessages = false);

        /// <summary>
        /// Pay returns a plain Task with no result value.
        /// </summary>
        Task Pay();
    }
}
