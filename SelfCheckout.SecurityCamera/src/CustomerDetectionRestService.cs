/*
 * Posts a detection request as JSON to the "detect" resource of a configured server and returns
 * the deserialized answer. RequestCustomerDetection builds the POST, and Execute sends it with a
 * new RestClient on each call, timing the call and logging the outcome. Each failure path inside
 * Execute returns a new default response, which reads as not detected. These paths are a missing
 * URL, a captured transport error, a blank body and a thrown exception. Failures are also sent to
 * a RepetitionActionSink that wraps logger.Error.
 */
using System;
using log4net;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Serialization.Json;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services;
using SelfCheckout.SecurityCamera.Interfaces;
using SelfCheckout.Tools.Communication;
using SelfCheckout.Tools.ErrorHandlers;

namespace SelfCheckout.SecurityCamera
{
	internal class CustomerDetectionRestService : ICustomerDetectionRestService
	{
	    private readonly ILog logger = LogManager.GetLogger(typeof(CustomerDetectionRestService));
        private readonly Uri url;
	    private readonly RepetitionActionSink restErrorSink;
	    private readonly ILoggingStrategy loggingStrategy;

	    public CustomerDetectionRestService(string serverUri)
		{
			restErrorSink = new RepetitionActionSink(message => logger.Error(message));
            loggingStrategy = new DefaultLoggingStrategy(logger);
            // A null or empty serverUri leaves url null, so every Execute call reports a missing
            // URL instead of sending anything. A non-empty string that is not a valid absolute URI
            // makes new Uri throw here.
            url = (!string.IsNullOrEmpty(serverUri)) ? new Uri(serverUri) : null;
        }

		public CustomerDetectionResponse RequestCustomerDetection(CustomerDetectionRequest customerDetectionRequest)
		{
            var request = new RestRequest($"detect")
            {
                Method = Method.POST
            };
			request.AddJsonBody(customerDetectionRequest);

			return Execute(request);
		}

		private CustomerDetectionResponse Execute(IRestRequest restRequest)
		{
		    if (url == null)
		    {
                restErrorSink.Execute("Server URL for customer detection not defined");
                return new CustomerDetectionResponse();
		    }

            var requestInfo = $"{url}/{restRequest.Resource}";

		    var client = new RestClient(url)
            {
                Timeout = 0
            };

            // With the default handlers cleared, only JsonDeserializer is registered, so it alone
            // fills response.Data for application/json replies.
            client.ClearHandlers();

            restRequest.AddHeader("Content-Type", "application/json");
            client.AddHandler("application/json", new JsonDeserializer());

            var executionStartTime = DateTime.Now;

            try
            {
                var response = client.Execute<CustomerDetectionResponse>(restRequest);
                // An error that RestSharp captured ends the call before the body is examined, and
                // the caller gets a default response.
                if (response.ErrorException != null)
                {
                    logger.Error($"{url} RESPONSE ERROR - {response.StatusCode}");
                    restErrorSink.Execute($"Rest error: {response.ErrorMessage}");
                    return new CustomerDetectionResponse();
                }

                // A non-blank body is returned as deserialized data whatever the status code is,
                // and the raw body is logged with the elapsed time.
                if (!string.IsNullOrWhiteSpace(response.Content))
                {
                    var executionEndTime = DateTime.Now;
                    logger.Info($"{url} RESPONSE - {response.StatusCode} (execution time: {executionEndTime - executionStartTime})" + "\n" + response.Content);

                    return response.Data;
                }
                else if (string.IsNullOrWhiteSpace(response.Content))
                {
                    var executionEndTime = DateTime.Now;
                    loggingStrategy.LogFailure(client, restRequest, "", executionStartTime, executionEndTime);
                    logger.Info($"{url} RESPONSE: NO CONTENT - {response.StatusCode} (execution time: {executionEndTime - executionStartTime})");
                } else
                {
                    var data = new JsonDeserializer().Deserialize<InternalExceptionData>(response);
                    var executionEndTime = DateTime.Now;
                    loggingStrategy.LogFailure(client, restRequest, data.StackTrace, executionStartTime, executionEndTime);
                }
                                
                restErrorSink.Execute($"Received response from: {requestInfo}\n{response.StatusCode} {response.Content}");

                return new CustomerDetectionResponse();
            }
            catch (Exception e)
            {
                // Exceptions from the request or from deserialization are logged with their timing
                // and sent to the sink, and the method then returns a default response.
                var executionEndTime = DateTime.Now;
                loggingStrategy.LogFailure(client, restRequest, e, executionStartTime, executionEndTime);
                restErrorSink.Execute($"Rest error: {e.Message}");                
            }

		    return new CustomerDetectionResponse();
		}
	}
}
