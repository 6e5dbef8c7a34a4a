using System;
using System.Collections.Generic;
using System.Linq;

namespace CashRegister.DradaRix.Pofp.Contract.Dto
{
    //-------------------------------------------------------------
    //! Fiscal printer switched off custom payment info (if requested).
    //! Present if wallet supports switched off mode and if transaction is 
    //! in payment. For non dradarix payments data may not correspond to sent
    //! payment info.
    public class PaymentInfo
    {
        //!
        //! POS unique identifier. Normally it is number
        public string PosId { get; set; }
        
        //! 
        //! When transaction is in payment, printer internal receipt number is stored, otherwise zero.
        public int ReceiptNr { get; set; }
        
        //!
        //! When transaction is in payment, date time when receipt is read from printer is stored, otherwise null.
        public DateTime? ReceiptDateTime { get; set; }
    }

    //------------------------------------------------------------
    //!
    //! Request to read next transaction from dradarix
    public class ReadTransactionRequest
    {
        //!
        //! Session to which request is sent
        public Guid SessionId { get; set; }
        
        //!
        //! Present if wallet supports switched off mode and if transaction is in payment
        public PaymentInfo PaymentInfo { get; set; }

        //!
        //! Flag to indicate that allready read receipts are allowed to reread in case of failure
        public bool AllowReread { get; set; }

        //!
        //! Parameter to indicate how many items allowed to report in each bulk operation
        public int MaxTotalReceiptItemCount { get; set; }
    }

    public enum TransactionState
    {
        Locked,
        InProgress,
        InPayment,
        Committed,
        Cancelled,
        Paid
    }

    //---------------------------------------------
    //! VAT summary grouped by VAT percent
    public class VatSummary
    {
        //! See constants::VatRateFiscalCode
        public string VatRateFiscalCode { get; set; }
        public decimal VatRate { get; set; }
        public decimal TotalProductValue { get; set; }
    }

    public class Receipt
    {
        public string ReceiptId { get; set; }
        public List<ReceiptItem> Items { get; set; }
        public Dictionary<string, VatSummary> Vat { get; set; }
    }
    //------------------------------------------------------------
    public class Transaction
    {
        //!
        //! Transaction header data
        public TransactionHeader Header { get; set; }

        //!
        //! Transaction receipts
        public List<Receipt> Receipts { get; set; }
    }

    //!
    //! Response to read transaction
    public class ReadTransactionResponse : Response
    {
        public Transaction Transaction { get; set; }
    }

    #region AcknowledgeFiscalTransactionEnd

    //!----------------------------------------------------
    //! Fiscal receipt per id data
    public class ReceiptFiscalInfo
    {
        public string ReceiptId { get; set; }
        public bool Paid { get; set; }
    }

    //!----------------------------------------------------
    //! Fiscal transaction data
    public class TransactionFiscalInfo
    {
        public Guid TransactionUuid { get; set; }
        public List<ReceiptFiscalInfo> Receipts { get; set; }
    }

    //!
    //! Request to acknowledge end of transaction fiscalization
    //------------------------------------
    public class AcknowledgeFiscalTransactionEndRequest
    {
        //!
        //! Session id
        public Guid SessionId { get; set; }

        //!
        //! Whether transaction should be committed, null for void
        public bool? Committed { get; set; }

        //!
        //! Present if wallet supports switched off mode and if session commit is requested
        public PaymentInfo PaymentInfo { get; set; }

        //!
        //! Transactions data to acknowledge
        public List<TransactionFiscalInfo> Transactions { get; set; }
    }
    #endregion
    #region Enums

    //!----------------------------------------------
    //! Operation status
    public enum ResponseStatus : int
    {
        // No errors found
        Ok,
        // Other than timeout error
        Failed,
        // Timeout
        Timeout,
        // Operator cancelled the request
        RequestCanceledByOperator,
        OK = Ok
    }

    #endregion
}
