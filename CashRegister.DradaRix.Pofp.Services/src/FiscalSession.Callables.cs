/*
 * Shared half of FiscalSession: it holds the two static Callables that every session uses to read
 * a transaction and to acknowledge its end. Each Callable is given a qualified name and a short
 * function name.
 */
using CashRegister.DradaRix.Pofp.Contract.Dto;
using CashRegister.DradaRix.Pofp.Contract.Services;
using DradaRix.PythonBinding;

namespace CashRegister.DradaRix.Pofp.Services
{
    public partial class FiscalSession : IFiscalSession
    {
        private static readonly Callable<ReadTransactionResponse, ReadTransactionRequest> readTransaction 
            = new Callable<ReadTransactionResponse, ReadTransactionRequest>
            ("Pofp.read_transaction", "read_transaction");

        private static readonly Callable<EmptyResponse, AcknowledgeFiscalTransactionEndRequest> acknowledgeFiscalTransactionEnd 
            = new Callable<EmptyResponse, AcknowledgeFiscalTransactionEndRequest>
            ("Pofp.acknowledge_fiscal_transaction_end", "acknowledge_fiscal_transaction_end");

        /// <summary>
        /// Result type for the acknowledgement call. The session discards this result and reads
        /// nothing from it.
        /// </summary>
        public class EmptyResponse
        { }
    }
}
