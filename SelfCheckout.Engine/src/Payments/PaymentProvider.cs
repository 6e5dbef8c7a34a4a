/*
 * Holds the payments registered at start (from the payments repository), in registration order;
 * a payment registered again under the same id replaces the earlier one.
 */
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Payments
{
    public class PaymentProvider : IPaymentProvider, IPaymentRegistrator
    {
        private readonly List<Payment> payments = new List<Payment>();
        private readonly object syncRoot = new object();

        public IEnumerable<Payment> GetPayments()
        {
            lock (syncRoot)
            {
                return payments.ToList();
            }
        }

        public void Register(Payment payment)
        {
            lock (syncRoot)
            {
                payments.RemoveAll(p => p.Id == payment.Id);
                payments.Add(payment);
            }
        }
    }
}
