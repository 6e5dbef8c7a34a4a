/*
 * Per-session half of FiscalSession. It stamps its own id onto every outgoing request. It also
 * makes sure the module always hears how the session ended: if no acknowledgement was sent,
 * Dispose sends one with Committed set to false.
 */
using System;
using System.Collections.Generic;
using CashRegister.DradaRix.Pofp.Contract.Dto;
using CashRegister.DradaRix.Pofp.Contract.Services;

namespace CashRegister.DradaRix.Pofp.Services
{
    public partial class FiscalSession : IFiscalSession
    {
        private readonly Guid _sessionId;
        private bool _finalized = false;

        public FiscalSession(Guid sessionId)
        {
            _sessionId = sessionId;
        }

        public ReadTransactionResponse ReadTransaction(ReadTransactionRequest request)
        {
            // This overwrites any SessionId the caller set, and it changes the caller's request
            // object in place.
            request.SessionId = _sessionId;
            return readTransaction.Call(request);
        }

        public void AcknowledgeFiscalTransactionEnd(AcknowledgeFiscalTransactionEndRequest request)
        {
            request.SessionId = _sessionId;
            acknowledgeFiscalTransactionEnd.Call(request);
            // The flag is set only after Call returns. If Call throws, _finalized stays false, and
            // Dispose will still send its own acknowledgement.
            _finalized = true;
        }

        public void Dispose()
        {
            if (!_finalized)
            {
                // The acknowledgement reports the session as not committed, with no payment info
                // and an empty transaction list.
                AcknowledgeFiscalTransactionEndRequest acknowledgeRequest = new AcknowledgeFiscalTransactionEndRequest
                {
                    SessionId = _sessionId,
                    Committed = false,
                    PaymentInfo = null,
                    Transactions = new List<TransactionFiscalInfo>(),
                };
                acknowledgeFiscalTransactionEnd.Call(acknowledgeRequest);
                // Once this flag is set, a second Dispose sends nothing. If the Call above throws,
                // the flag stays unset and a later Dispose tries again.
                _finalized = true;
            }
        }
    }
}
