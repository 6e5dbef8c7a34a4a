/*
 * Forwards each payment request to one shared binding object, built from the names "SelsaFen.pay"
 * and "pay", and returns its response unchanged.
 */
using DradaRix.PythonBinding;

using CashRegister.DradaRix.SelsaFen.Contract.Dto;
using CashRegister.DradaRix.SelsaFen.Contract.Services;

namespace CashRegister.DradaRix.SelsaFen.Services
{
    public class PpSession : IPpSession
    {
        /// <summary>
        /// Static, so every session in the process shares this one binding.
        /// </summary>
        private static Callable<PaymentResponse, PaymentRequest> pay = new Callable<PaymentResponse, PaymentRequest>("SelsaFen.pay", "pay");

        public PaymentResponse Pay(PaymentRequest request)
        {
            return pay.Call(request);
        }

        public void Dispose()
        {
        }
    }
}
