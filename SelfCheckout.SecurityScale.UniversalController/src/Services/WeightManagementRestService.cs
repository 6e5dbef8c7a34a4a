/*
 * Talks to a weight management REST service to ask whether a measured weight is plausible for a
 * barcode and to report weights that were accepted. Both public methods put their arguments into
 * URL segments of a GET or PUT request and pass it to Execute. Execute builds a new RestClient for
 * the configured base URL on every call, logs the request, turns the HTTP status into a result or
 * an exception, and logs the timing of each outcome. The nested JsonNetSerializer offers Json.NET
 * serialization, but the client built here registers RestSharp's own JsonDeserializer instead.
 */
using System;
using System.Net;
using log4net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization;
using RestSharp.Serialization.Json;
using RestSharp.Serializers;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.UniversalController.Configurations;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using SelfCheckout.SecurityScale.UniversalController.Services.Entities;
using SelfCheckout.Tools.Communication;

namespace SelfCheckout.SecurityScale.UniversalController.Services
{
    internal class WeightManagementRestService : IWeightManagementRestService
    {
        #region Private Fields

        private readonly WebServiceConfig webServiceConfig;

        private readonly ILog logger = LogManager.GetLogger(typeof(WeightManagementRestService));

        private readonly ILoggingStrategy loggingStrategy;

        #endregion

        #region Constructors

        public WeightManagementRestService(WebServiceConfig webServiceConfig)
        {
            this.webServiceConfig = webServiceConfig;
           // The logging strategy wraps the class logger and records each request, response and
           // failure.
           loggingStrategy = new DefaultLoggingStrategy(logger);
        }

        #endregion

        #region Interface implementations

        public IsWeightAcceptableResult IsWeightAcceptable(string barcode, long weight)
        {
            // Placeholders are filled from the segment parameters, so barcode "123" and weight 250
            // give v1/weight/check/123/250 relative to the configured Url.
            var request = new RestRequest("v1/weight/check/{barcode}/{weight}", Method.GET);
            request.AddParameter("barcode", barcode, ParameterType.UrlSegment);
            request.AddParameter("weight", weight, ParameterType.UrlSegment);

            // The Uri is parsed before Execute runs, so a malformed Url throws outside Execute's
            // logging.
            var response = Execute<CheckWeightResponse>(new Uri(webServiceConfig.Url), request);

            // When the response carries no LocalWeightVerificationResult, the reported top-hits
            // weight is 0.
            return new IsWeightAcceptableResult(
                response.Success,
                response.LocalWeightVerificationResult?.TopHitsWeight ?? 0);
        }

        public void SignalWeightAccepted(string barcode, long weight, long quantity)
        {
            var request = new RestRequest("v1/weight/commit/{barcode}/{weight}/{quantity}", Method.PUT);
            request.AddParameter("barcode", barcode, ParameterType.UrlSegment);
            request.AddParameter("weight", weight, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);

            // The response body is discarded; only exceptions from Execute reach the caller.
            Execute<CommitWeightResponse>(new Uri(webServiceConfig.Url), request);
        }

        #endregion

        #region Private Methods

        private T Execute<T>(Uri baseUri, IRestRequest request)
            where T: WeightManagementResponse, new()
        {
            var client = new RestClient(baseUri);

            // Removing the default handlers means only the application/json handler added below
            // deserializes responses.
            client.ClearHandlers();

            client.Timeout = 0; // 0 leaves the library's default request timeout in place

            client.AddHandler("application/json", new JsonDeserializer());

            // Local clock times that bound each logged call.
            var executionStart = DateTime.Now;
            try
            {
                loggingStrategy.LogRequest(client, request);
                
                var response = client.Execute<T>(request);

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var executionEnd = DateTime.Now;

                    loggingStrategy.LogResponse(client, request, response,
                            executionStart, executionEnd);

                    return response.Data;
                }

                // A 204 response has no body, so a new T marked successful is returned in place of
                // deserialized data.
                if (response.StatusCode == HttpStatusCode.NoContent)
                {
                    var executionEnd = DateTime.Now;

                    loggingStrategy.LogFailure(client, request, "NO CONTENT",
                            executionStart, executionEnd);

                    return new T()
                    {
                        Success = true
                    };
                }

                // Checked only after the success codes, so transport errors and other failed
                // responses land here and their exception is rethrown.
                if (response.ErrorException != null)
                {
                    var executionEnd = DateTime.Now;

                    loggingStrategy.LogFailure(client, request, response.ErrorException,
                            executionStart, executionEnd);

                    throw response.ErrorException;
                }

                if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    // A 500 with no transport error is read as a server error body whose message
                    // becomes the thrown exception.
                    var internalExceptionData = new JsonDeserializer().Deserialize<InternalExceptionData>(response);

                    var executionEnd = DateTime.Now;

                    loggingStrategy.LogFailure(client, request, internalExceptionData.StackTrace,
                            executionStart, executionEnd);

                    throw new Exception(internalExceptionData.Message);
                }

                // Any other status, for example 404, ends in a generic exception naming the code.
                throw new Exception("Status code " + response.StatusCode + " is not supported");
            }
            catch (Exception exc)
            {
                // Every exception thrown in the try block, including ones already logged above, is
                // logged here with its timing and rethrown with throw;, which keeps its stack
                // trace.
                var executionEnd = DateTime.Now;

                loggingStrategy.LogFailure(client, request, exc,
                        executionStart, executionEnd);

                throw;
            }
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// Maps RestSharp serialization onto Json.NET for both request bodies and response content.
        /// </summary>
        public class JsonNetSerializer : IRestSerializer, ISerializer, RestSharp.Deserializers.IDeserializer
        {
            public string[] SupportedContentTypes { get; } =
            {
                "application/json", "text/json", "text/x-json", "text/javascript", "*+json"
            };

            public string ContentType { get; set; } = "application/json";

            public string Serialize(object obj)
            {
                return JsonConvert.SerializeObject(obj);
            }

            public string Serialize(Parameter bodyParameter)
            {
                return JsonConvert.SerializeObject(bodyParameter.Value);
            }

            public T Deserialize<T>(IRestResponse response)
            {
                return JsonConvert.DeserializeObject<T>(response.Content);
            }

            /// <summary>
            /// Has no setter or initializer, so it keeps the default DataFormat value.
            /// </summary>
            public DataFormat DataFormat { get; }
        }

        #endregion
    }
}
