/*
 * Fetches a price record for an EAN from a REST server by sending a GET to the EAN as a path
 * relative to the configured URI. The first element of the JSON array reply is returned. Timeout
 * statuses are retried, up to three attempts in all. Transport errors, exceptions, other statuses
 * and empty results give null after being logged through the logging strategy.
 */
using System;
using System.Collections.Generic;
using System.Net;
using log4net;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization.Json;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Services.Responses;
using SelfCheckout.Tools.Communication;

namespace SelfCheckout.Engine.Services
{
    public class PriceCheckerService : IPriceCheckerService
    {
        private readonly Uri url;
        private readonly ILog logger = LogManager.GetLogger(typeof(PriceCheckerService));
        private readonly ILoggingStrategy loggingStrategy;

        public PriceCheckerService(string serverUri)
        {
            loggingStrategy = new DefaultLoggingStrategy(logger);
            // A null or empty URI disables lookups, so Execute returns null without a request; a
            // malformed one makes the Uri constructor throw.
            url = !string.IsNullOrEmpty(serverUri) ? new Uri(serverUri) : null;
        }

        public PriceCheckerResponse RequestPrice(string ean)
        {
            var restRequest = new RestRequest(ean, Method.GET);
            return Execute(restRequest);
        }

        public PriceCheckerResponse Execute(IRestRequest restRequest)
        {
            if (url == null) return null;

            var restClient = new RestClient(url);
            // Only the JSON handler remains, so replies are deserialized only when their content
            // type is application/json.
            restClient.ClearHandlers();
            restClient.AddHandler("application/json", new JsonDeserializer());

            // Counts total attempts, not extra retries: at most three requests are sent.
            const int maxRetry = 3;
            var retried = 0;

            while (retried < maxRetry)
            {
                var startDate = DateTime.Now;
                try
                {
                    loggingStrategy.LogRequest(restClient, restRequest);

                    var response = restClient.Execute<List<PriceCheckerResponse>>(restRequest);
                    // A transport-level failure ends the lookup at once without retrying.
                    if (response.ErrorException != null)
                    {
                        var endDate = DateTime.Now;
                        loggingStrategy.LogFailure(restClient, restRequest, response.ErrorMessage, startDate, endDate);
                        return null;
                    }

                    // Only 408 and 504 are retried. After the third such reply, retried reaches 3,
                    // the loop ends and null is returned.
                    if (response.StatusCode == HttpStatusCode.RequestTimeout || response.StatusCode == HttpStatusCode.GatewayTimeout)
                    {
                        var endDate = DateTime.Now;
                        loggingStrategy.LogResponse(restClient, restRequest, response, startDate, endDate);
                        retried++;
                        continue;
                    }

                    if (response.Content != null && !string.IsNullOrWhiteSpace(response.Content) && response.StatusCode == HttpStatusCode.OK)
                    {
                        var endDate = DateTime.Now;
                        loggingStrategy.LogResponse(restClient, restRequest, response, startDate, endDate);
                        // An empty array yields null; any elements after the first are ignored.
                        return response.Data.Count == 0
                            ? null
                            : response.Data[0];
                    }

                    // Any other status or a blank body is a failure. A blank body is logged with
                    // an empty message; otherwise the body is read as InternalExceptionData and
                    // its stack trace is logged.
                    if (string.IsNullOrWhiteSpace(response.Content))
                    {
                        var endDate = DateTime.Now;
                        loggingStrategy.LogFailure(restClient, restRequest, "", startDate, endDate);
                    }
                    else
                    {
                        var exception = new JsonDeserializer().Deserialize<InternalExceptionData>(response);
                        var endDate = DateTime.Now;
                        loggingStrategy.LogFailure(restClient, restRequest, exception.StackTrace, startDate, endDate);
                    }

                    return null;
                }
                catch (Exception e)
                {
                    var endDate = DateTime.Now;
                    loggingStrategy.LogFailure(restClient, restRequest, e, startDate, endDate);
                }
                // Reached only after the catch, since every path in the try returns or continues;
                // it ends the loop, so exceptions are not retried.
                retried = maxRetry;
            }
            return null;
        }
    }
}
