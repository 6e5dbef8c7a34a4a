/*
 * Sends suggestion requests as JSON POSTs to the "recognize" resource of a configured server and
 * turns every outcome into a SuggestionResponse. Execute builds a new RestClient per call and
 * loops, resending only when the server answers 408 or 504, at most maxTries times in total. A 200
 * with a non-blank body returns the deserialized data. A transport error, any other status, a
 * blank body or a thrown exception is logged through loggingStrategy and restErrorSink and yields
 * an empty SuggestionResponse instead.
 */
using log4net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization.Json;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.ProductTrees;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Tools.ErrorHandlers;
using System;
using Nancy.Hosting.Self;
using System.Net;
using SelfCheckout.Tools.Communication;

namespace SelfCheckout.Engine.Services
{
    public class ProductTreeSuggestionRestService : IProductTreeSuggestionRestService
    {
        private readonly Uri url;
        private readonly RepetitionActionSink restErrorSink;
        private readonly ILog logger = LogManager.GetLogger(typeof(ProductTreeSuggestionService));
        /// <summary>
        /// Total number of sends per call; only timeout statuses count it down.
        /// </summary>
        private readonly int maxTries = 3;
        private readonly ILoggingStrategy loggingStrategy;

        public ProductTreeSuggestionRestService(string serverUri)
        {
            // Error messages handed to this sink reach logger.Error through the lambda.
            restErrorSink = new RepetitionActionSink(message => logger.Error(message));
            loggingStrategy = new DefaultLoggingStrategy(logger);
            // A null or empty serverUri leaves url null, which Execute treats as not configured; a
            // non-empty string that is not a valid URI makes the Uri constructor throw here.
            url = !string.IsNullOrEmpty(serverUri) ? new Uri(serverUri) : null;
        }

        public SuggestionResponse RequestSuggestions(SuggestionRequest suggestionRequest)
        {
            var restRequest = new RestRequest("recognize")
            {
                Method = Method.POST,
            };
            restRequest.AddJsonBody(suggestionRequest);
            return Execute(restRequest);
        }

        private SuggestionResponse Execute(IRestRequest restRequest)
        {
            if (url == null)
            {
                restErrorSink.Execute("Server URL for product tree suggestions not defined");
                return new SuggestionResponse();
            }

            var restClient = new RestClient(url);
            // Default handlers are removed, so the JSON deserializer registered below is the one
            // used for responses.
            restClient.ClearHandlers();
            // The client timeout is effectively unlimited, so resends happen only when the server
            // itself answers with a timeout status.
            restClient.Timeout = Int32.MaxValue;
            restRequest.AddHeader("Content-Type", "application/json");
            restClient.AddHandler("application/json", new JsonDeserializer());

            int retryMaxCounter = maxTries;
            // Used only in the error message below.
            var fullUrl = $"{url}/{restRequest.Resource}";
            while (retryMaxCounter > 0)
            {
                var tNow = DateTime.Now;
                DateTime now;
                try
                {
                    loggingStrategy.LogRequest(restClient, restRequest);

                    var response = restClient.Execute<SuggestionResponse>(restRequest);

                    if (response.ErrorException != null)
                    {
                        now = DateTime.Now;
                        loggingStrategy.LogFailure(restClient, restRequest, response.ErrorMessage, tNow, now);
                        restErrorSink.Execute($"Rest error: {response.ErrorMessage}");
                        return new SuggestionResponse();
                    }

                    // Example: three 504 answers in a row take the counter from 3 to 0, the loop
                    // ends, and the empty response at the bottom is returned.
                    if (response.StatusCode == HttpStatusCode.RequestTimeout || response.StatusCode == HttpStatusCode.GatewayTimeout)
                    {
                        now = DateTime.Now;
                        loggingStrategy.LogResponse(restClient, restRequest, response, tNow, now);
                        retryMaxCounter--;
                        continue;
                    }

                    // Success needs both a non-blank body and status 200; a 200 with a blank body
                    // falls through to the failure branch.
                    if (response.Content != null && !string.IsNullOrWhiteSpace(response.Content) && response.StatusCode == HttpStatusCode.OK)
                    {
                        now = DateTime.Now;
                        loggingStrategy.LogResponse(restClient, restRequest, response, tNow, now);
                        return response.Data;
                    }

                    if (string.IsNullOrWhiteSpace(response.Content))
                    {
                        now = DateTime.Now;
                        loggingStrategy.LogFailure(restClient, restRequest, "", tNow, now);
                    }
                    else
                    {
                        // A non-blank error body is read as InternalExceptionData so its stack
                        // trace can be logged; if that parse throws, the catch below handles it.
                        var dataBuilder = new JsonDeserializer();
                        var responseBody = dataBuilder.Deserialize<InternalExceptionData>(response);
                        now = DateTime.Now;
                        loggingStrategy.LogFailure(restClient, restRequest, responseBody.StackTrace, tNow, now);
                    }
                    restErrorSink.Execute($"Received response from: {fullUrl}\n{response.StatusCode} {response.Content}");
                    return new SuggestionResponse();
                }
                catch (Exception e)
                {
                    now = DateTime.Now;
                    loggingStrategy.LogFailure(restClient, restRequest, e, tNow, now);
                    restErrorSink.Execute("Rest error: " + e.Message);
                }

                // Reached only from the catch, since every other branch returns or continues.
                break;
            }

            // we exit the loop
            return new SuggestionResponse();
        }
    }
}
