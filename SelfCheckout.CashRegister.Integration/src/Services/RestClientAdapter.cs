/*
 * Sends a RestSharp request to a fixed root URI and returns the deserialized Response-derived
 * result, retrying up to maxConnectionTries attempts. Each attempt is logged through the given
 * logging strategy; a 200 returns its data, a 500 is read as InternalExceptionData and becomes a
 * failed T on the last attempt, and other statuses or transport errors are rethrown once attempts
 * run out.
 */
using System;
using System.Net;
using Core.Types;
using RestSharp.Serialization.Json;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Tools.Communication;

namespace SelfCheckout.CashRegister.Integration.Services
{
    internal class RestClientAdapter
    {
        private readonly Uri rootUri;
        /// <summary>
        /// Attempts per call including the first; 0 and 1 both give one attempt since counting
        /// starts at 1.
        /// </summary>
        private readonly int maxConnectionTries;

        public RestClientAdapter([NotNull] Uri rootUri, int maxConnectionTries)
        {
            this.rootUri = rootUri;
            this.maxConnectionTries = maxConnectionTries;
        }

        public T Execute<T>(RestSharp.RestRequest request, ILoggingStrategy loggingStrategy) where T : Response, new()
        {
            var client = new RestSharp.RestClient(rootUri);

            // Only the JsonDeserializer added below handles application/json bodies.
            client.ClearHandlers();
            client.Timeout = Int32.MaxValue;
            client.AddHandler("application/json", new JsonDeserializer());

            // With maxConnectionTries 3, attempts 1 to 3 run back to back without delay.
            var numberOfTries = 1;

            while (true)
            {
                var startDate = DateTime.Now;
                try
                {
                    loggingStrategy.LogRequest(client, request);

                    var response = client.Execute<T>(request);

                    var endDate = DateTime.Now;

                    loggingStrategy.LogResponse(client, request, response, startDate, endDate);

                    if (response.ErrorException != null)
                    {
                        // Rethrown into the catch below so transport errors share its logging and
                        // retry handling.
                        throw response.ErrorException;
                    }

                    switch (response.StatusCode)
                    {
                        case HttpStatusCode.OK:
                            {
                                // A 200 with ResponseStatus Error falls through to the
                                // unsupported-status check.
                                if (response.ResponseStatus != RestSharp.ResponseStatus.Error)
                                {
                                    return response.Data;
                                }
                                break;
                            }
                        case HttpStatusCode.InternalServerError:
                            {
                                // If deserializing the body throws, the catch treats it as an
                                // ordinary failed attempt.
                                var exceptionData = new JsonDeserializer().Deserialize<InternalExceptionData>(response);

                                endDate = DateTime.Now;
                                loggingStrategy.LogFailure(client, request, exceptionData.StackTrace, startDate, endDate);

                                if (numberOfTries >= maxConnectionTries)
                                {
                                    // The server message is returned, not thrown, so callers must
                                    // check Success.
                                    return new T
                                    {
                                        Success = false,
                                        ErrorMessage = exceptionData.Message,
                                        ErrorType = ErrorType.ServiceException
                                    };
                                }
                                break;
                            }
                    }

                    if (numberOfTries >= maxConnectionTries)
                    {
                        // Caught below, logged, then rethrown since tries are exhausted.
                        throw new Exception("Status code " + response.StatusCode + " is not supported");
                    }

                    ++numberOfTries;
                }
                catch (Exception exception)
                {
                    var endDate = DateTime.Now;
                    loggingStrategy.LogFailure(client, request, exception, startDate, endDate);

                    if (numberOfTries >= maxConnectionTries)
                    {
                        throw;
                    }

                    ++numberOfTries;
                }
            }
        }
    }
}
