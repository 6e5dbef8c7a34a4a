/*
 * Implements the logging strategy with methods that do nothing, so REST calls can run without any
 * logging.
 */
using System;
using Newtonsoft.Json;
using log4net;
using RestSharp;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Services
{
    /// <summary>
    /// Every method ignores its arguments and returns at once, including the two LogFailure
    /// overloads.
    /// </summary>
    public class NullLoggingStrategy : ILoggingStrategy {
        public void LogRequest(RestClient client, IRestRequest request) { }

        public void LogResponse(RestClient client, IRestRequest request, IRestResponse response, DateTime executionStartTime, DateTime executionEndTime) { }

        public void LogFailure(RestClient client, IRestRequest request, Exception exception, DateTime executionStartTime, DateTime executionEndTime) { }

        public void LogFailure(RestClient client, IRestRequest request, string message, DateTime executionStartTime, DateTime executionEndTime) { }
    }
}
