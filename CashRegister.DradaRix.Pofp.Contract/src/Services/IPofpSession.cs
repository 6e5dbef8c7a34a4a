using CashRegister.DradaRix.Pofp.Contract.Dto;
using System;

namespace CashRegister.DradaRix.Pofp.Contract.Services
{
    public interface IPofpSession : IDisposable
    {
        //!
        //! Response to create session request
        //! \param request - create session request
        //! \return response if request is not successfull
        CreateFiscalSessionResponse CreateFiscalSession(CreateFiscalSessionRequest request);
    }
}
