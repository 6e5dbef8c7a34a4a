/*
 * Hands out a fresh PpSession on each call and holds no state of its own, so Dispose has nothing
 * to release.
 */
using CashRegister.DradaRix.SelsaFen.Contract.Services;

namespace CashRegister.DradaRix.SelsaFen.Services
{
    public class PpSessionFactory : IPpSessionFactory
    {
        public IPpSession CreateSession()
        {
            return new PpSession();
        }

        public void Dispose()
        {
        }
    }
}
