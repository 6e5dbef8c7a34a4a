/*
 * Strategy objects that each fix, at construction, one way of naming a payment: tender type,
 * tender selector or barcode. Later, given an IPaymentService, a strategy forwards that single
 * string and the hidePaymentMessages flag to the matching service method. The service's task is
 * returned without awaiting it. A caller can therefore choose how a payment is identified in one
 * place and trigger it elsewhere with whichever payment service is current.
 */
using System.Threading.Tasks;
using Core.Types;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.CashRegister
{
    /// <summary>
    /// How a chosen payment is handed to the cash register.
    /// </summary>
    public interface IAddPaymentStrategy
    {
        /// <summary>
        /// The returned task is the payment service's own; the strategy adds no work of its own.
        /// </summary>
        Task<AddTenderResult> AddPayment([NotNull] IPaymentService paymentService, bool hidePaymentMessages);
    }

    /// <summary>
    /// Holds a tender type and calls AddPaymentByTenderType with it.
    /// </summary>
    public class AddPaymentByTenderTypeStrategy : IAddPaymentStrategy
    {
        public string TenderType { get; }

        public AddPaymentByTenderTypeStrategy([NotNull] string tenderType)
        {
            TenderType = tenderType;
        }

        public Task<AddTenderResult> AddPayment(IPaymentService paymentService, bool hidePaymentMessages)
        {
            return paymentService.AddPaymentByTenderType(TenderType, hidePaymentMessages);
        }
    }

    /// <summary>
    /// Holds a tender selector and calls AddPaymentByTenderSelector with it.
    /// </summary>
    public class AddPaymentByTenderSelectorStrategy : IAddPaymentStrategy
    {
        public string TenderSelector { get; }

        public AddPaymentByTenderSelectorStrategy([NotNull] string tenderSelector)
        {
            TenderSelector = tenderSelector;
        }

        public Task<AddTenderResult> AddPayment(IPaymentService paymentService, bool hidePaymentMessages)
        {
            return paymentService.AddPaymentByTenderSelector(TenderSelector, hidePaymentMessages);
        }
    }

    /// <summary>
    /// Holds a scanned barcode and calls AddPaymentByBarcode with it.
    /// </summary>
    public class AddPaymentByBarcodeStrategy : IAddPaymentStrategy
    {
        public string Barcode { get; }

        public AddPaymentByBarcodeStrategy([NotNull] string barcode)
        {
            Barcode = barcode;
        }

        public Task<AddTenderResult> AddPayment(IPaymentService paymentService, bool hidePaymentMessages)
        {
            return paymentService.AddPaymentByBarcode(Barcode, hidePaymentMessages);
        }
    }
}
