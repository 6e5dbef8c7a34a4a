/*
 * Exception that carries a cash-register Response so the error handler can pick message, recipient
 * and access right from its ErrorType. ToString summarizes Success, ErrorType and ErrorMessage, or
 * reports a null response.
 */
using System;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.Engine.Services.ErrorHandlers
{
    public class ResponseException:Exception
    {
        /// <summary>
        /// May be null; ToString and ErrorHandlerAggregate treat that case separately.
        /// </summary>
        public Response Response { get; private set; }

        public ResponseException( Response response)            
        {          
            Response = response;
        }
                                                                                                       
        public override string ToString()
        {
            var response = Response;
            if (response == null)
            {
                return "ResponseException: Null Response";
            }
            return string.Format(
                "ResponseException: Success: {0} Error: {1} Message: {2}", 
                response.Success,
                response.ErrorType, 
                response.ErrorMessage);
        }
    }
}
