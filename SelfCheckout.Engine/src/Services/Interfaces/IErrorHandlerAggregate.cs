/*
 * Central error handling: a Handle overload each for ResponseException and general Exception, plus
 * registration of a custom handler per ErrorType.
 */
using System;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Services.ErrorHandlers;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IErrorHandlerAggregate
    {
        void Handle(ResponseException ex);

        void Handle(Exception ex);

        void RegisterCustomResponseExceptionScreen(ErrorType errorType, IResponseExceptionHandler handler);
    }
}
