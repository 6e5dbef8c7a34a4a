/*
 * Test factory that hands out a fresh PofpSessionMock on each Create call, so tests reach
 * FiscalSessionMock through the same factory interface that production uses.
 */
using CashRegister.DradaRix.Pofp.Contract.Services;

namespace CashRegister.DradaRix.Pofp.Services
{
    /// <summary>
    /// Class implementing <see cref="IPofpSessionFactory"/> to be used in tests.
    /// </summary>
    public class PofpSessionFactoryMock : IPofpSessionFactory
    {
        public IPofpSession Create()
        {
            return new PofpSessionMock();
        }

        public void Dispose()
        { }
    }
}
