/*
 * Each CreateSession call returns a new PpSessionMock, whose responses depend only on the
 * receipt's item count.
 */
using CashRegister.DradaRix.SelsaFen.Contract.Services;

namespace CashRegister.DradaRix.SelsaFen.Services
{
    public class PpSessionFactoryMock : IPpSessionFactory
    {
        public IPpSession CreateSession()
        {
            return new PpSessionMock();
        }

        public void Dispose()
        {
        }
    }
}
