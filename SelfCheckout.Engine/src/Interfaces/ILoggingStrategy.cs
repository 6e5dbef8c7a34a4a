/*
 * Logs RestSharp traffic: the outgoing request, then either its response or a failure given as an
 * exception or as a message.
 */
using System;
using RestSharp;

namespace SelfCheckout.Engine.Interfaces
{
    public interface ILoggingStrategy
    {
        void LogRequest(RestClient client, IRestRequest request);

        /// <summary>
        /// Outcome calls carry both start and end times, so the duration of the call can be derived
        /// from them.
        /// </summary>
        void LogResponse(RestClient client, IRestRequest request, IRestResponse response, DateTime executionStartTime, DateTime executionEndTime);

        void LogFailure(RestClient client, IRestRequest request, Exception exception, DateTime executionStartTime, DateTime executionEndTime);

        void LogFailure(RestClient client, IRestRequest request, string message, DateTime executionStartTime, DateTime executionEndTime);
    }
}
