/*
 * Handles one ResponseException for a given Recipient asynchronously; registered per ErrorType
 * through IErrorHandlerAggregate.
 */
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Services.ErrorHandlers;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IResponseExceptionHandler
    {
        Task Handle(ResponseException exception, Recipient recipient);
    }
}
