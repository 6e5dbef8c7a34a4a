using CashRegister.DradaRix.Pofp.Contract.Services;
using System;

namespace CashRegister.DradaRix.Pofp.Contract.Dto
{
    #region CreateFiscalSession

    //!----------------------------------------------------------------------
    //! Request to create a new fiscal session
    public class CreateFiscalSessionRequest
    {
        //!
        //! Dradarix payment ID
        public Guid PaymentUuid { get; set; }

        //!
        //! Flag to indicate that allready read receipts are allowed to reread in case of failure
        public bool AllowReread { get; set; }

        //!
        //! Parameter to indicate how many items allowed to report in each bulk operation
        public int MaxTotalReceiptItemCount { get; set; }
    }

    //!----------------------------------------------------------------------
    //! Response to create new fiscal session
    public class CreateFiscalSessionResponse : Response
    {
        public IFiscalSession Session;
    }

    public class CreateFiscalSessionResponseImpl : Response
    {
        //! Newly created session ID in case of success, null in case of error
        public Guid? SessionId { get; set; }
    }
    #endregion
}
