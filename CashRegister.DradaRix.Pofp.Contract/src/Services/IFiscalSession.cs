using CashRegister.DradaRix.Pofp.Contract.Dto;
using System;
using System.Linq;

namespace CashRegister.DradaRix.Pofp.Contract.Services
{
    //------------------------------------------------
    //! POFP fiscal session contract
    public interface IFiscalSession : IDisposable
    {
        //---------------------------------------------------
        //! This request is used to read one transaction from FC
        //! \param request - contain session ID, PaymentInfo and flags
        //! \return if not successful 
        ReadTransactionResponse ReadTransaction(ReadTransactionRequest request);

        //---------------------------------------------------
        //! Response used to send fiscal print results to the FC to
        //! Commit transaction or void it
        //! \param request - transaction data with results
        void AcknowledgeFiscalTransactionEnd(AcknowledgeFiscalTransactionEndRequest request);
    }
}
