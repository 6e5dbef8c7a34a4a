/*
 * Test double for opening fiscal sessions: every request gets an OK response that carries a new
 * FiscalSessionMock, whatever the request holds, so no external fiscal module is contacted.
 */
using CashRegister.DradaRix.Pofp.Contract.Dto;
using CashRegister.DradaRix.Pofp.Contract.Services;

namespace CashRegister.DradaRix.Pofp.Services
{
    /// <summary>
    /// Mock class implementing <see cref="IPofpSession"/> interface to be used in tests.
    /// </summary>
    public class PofpSessionMock : IPofpSession
    {
        public CreateFiscalSessionResponse CreateFiscalSession(CreateFiscalSessionRequest request)
        {
            return new CreateFiscalSessionResponse
            {
                Status = ResponseStatus.OK,
                Message = "Transakcja oczytana poprawnie",
                Session = new FiscalSessionMock(),
            };
        }

        /// <summary>
        /// Holds nothing, so there is nothing to release.
        /// </summary>
        public void Dispose()
        { }
    }
}
