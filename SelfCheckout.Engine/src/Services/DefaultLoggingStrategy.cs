/*
 * Writes REST traffic to a log4net logger at Debug level. It records the request URI with its
 * parameters, the response metadata and body with the elapsed time, or a failure given as an
 * exception or a message.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using log4net;
using RestSharp;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Services
{
    public class DefaultLoggingStrategy : ILoggingStrategy {
        private readonly ILog logger;

        public DefaultLoggingStrategy(
            ILog logger
        ) {
            this.logger = logger;
        }

        /// <summary>
        /// Parameters are serialized to a JSON array of Name/Value/Type objects, with the type enum
        /// written as its name.
        /// </summary>
        public void LogRequest(RestClient client, IRestRequest request) {
            var uri = client.BuildUri(request);
            var parameters = JsonConvert.SerializeObject(request.Parameters.Select((parameter) => new {
                Name = parameter.Name,
                Value = parameter.Value,
                Type = parameter.Type.ToString()
            }));

            this.logger.Debug($"{uri.ToString()} REQUEST\n{parameters.ToString()}");
        }

        public void LogResponse(RestClient client, IRestRequest request, IRestResponse response, DateTime executionStartTime, DateTime executionEndTime) {
            var uri = client.BuildUri(request);

            // The elapsed time is a TimeSpan of end minus start; it is negative if the times are
            // passed in the wrong order.
            var executionTime = executionEndTime - executionStartTime;

            // One multi-line entry: URI and timing, then content metadata, then status, then error
            // details, then the raw body.
            var responseLog = $"{uri.ToString()} RESPONSE (execution time: {executionTime})\n";
            responseLog += $"ContentType: {response.ContentType}; ContentLength: {response.ContentLength}; ContentEncoding: {response.ContentEncoding}\n";
            responseLog += $"ResponseStatus: {response.ResponseStatus}; StatusCode: {response.StatusCode}\n";
            responseLog += $"ErrorMessage: {response.ErrorMessage}; ErrorException: {response.ErrorException}\n";
            responseLog += $"{response.Content}";

            this.logger.Debug(responseLog);
        }

        /// <summary>
        /// Both LogFailure overloads use the same header line and differ only in whether an
        /// exception or a plain message follows it.
        /// </summary>
        public void LogFailure(RestClient client, IRestRequest request, Exception exception, DateTime executionStartTime, DateTime executionEndTime) {
            var uri = client.BuildUri(request);
            var executionTime = executionEndTime - executionStartTime;
            
            this.logger.Debug($"{uri.ToString()} RESPONSE ERROR (execution time: {executionTime})\n{exception}");
        }

        public void LogFailure(RestClient client, IRestRequest request, string message, DateTime executionStartTime, DateTime executionEndTime) {
            var uri = client.BuildUri(request);
            var executionTime = executionEndTime - executionStartTime;
            
            this.logger.Debug($"{uri.ToString()} RESPONSE ERROR (execution time: {executionTime})\n{message}");
        }
    }
}
