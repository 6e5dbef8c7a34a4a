/*
 * Production path for opening fiscal sessions. PofpSessionFactory creates a PofpSession, whose
 * CreateFiscalSession sends the request through a PythonBinding Callable. Any session id that
 * comes back is wrapped in a FiscalSession, which later reads and acknowledges transactions under
 * that id. Neither the factory nor PofpSession keeps state of its own.
 */
using DradaRix.PythonBinding;
using CashRegister.DradaRix.Pofp.Contract.Dto;
using CashRegister.DradaRix.Pofp.Contract.Services;


namespace CashRegister.DradaRix.Pofp.Services
{
    /// <summary>
    /// Default implementation of <see cref="IPofpSessionFactory"/> used in production.
    /// </summary>
    public class PofpSessionFactory : IPofpSessionFactory
    {
        public IPofpSession Create()
        {
            return new PofpSession();
        }

        public void Dispose()
        { }
    }


    /// <summary>
    /// Default implementation of <see cref="IPofpSession"/> used in production.
    /// </summary>
    public class PofpSession : IPofpSession
    {
        /// <summary>
        /// Built once and shared by every PofpSession instance. The delegate points at the
        /// Callable's Call method, so each request goes straight through that one binding.
        /// </summary>
        private static readonly CreateFiscalSessionFunction createFiscalSession
            = new Callable<CreateFiscalSessionResponseImpl, CreateFiscalSessionRequest>
            ("Pofp.create_fiscal_session", "create_fiscal_session").Call;

        private delegate CreateFiscalSessionResponseImpl CreateFiscalSessionFunction(CreateFiscalSessionRequest request);

        public CreateFiscalSessionResponse CreateFiscalSession(CreateFiscalSessionRequest request)
        {
            var response = createFiscalSession(request);
            // Session is null whenever the response has no SessionId, so callers must check Status
            // and Session before using them.
            return new CreateFiscalSessionResponse
            {
                Status = response.Status,
                Message = response.Message,
                Session = response.SessionId.HasValue ? new FiscalSession(response.SessionId.Value) : null,
            };
        }

        public void Dispose()
        { }
    }
}
