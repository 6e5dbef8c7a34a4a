/*
 * Uploads a status snapshot over HTTP and tells whether the lane is linked to the transactional
 * service. Publish resolves the target from RemoteManagementConfiguration, serializes the snapshot
 * with Json.NET and posts it, trying up to the configured number of times.
 */
using System;
using log4net;
using Newtonsoft.Json;
using RestSharp;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.RemoteManagement.Configuration;
using SelfCheckout.RemoteManagement.Entities;

namespace SelfCheckout.RemoteManagement
{
    /// <summary>
    /// Sends the status snapshot as JSON (POST {UriPath}status) to the status receiver: StatusUploadHost, or the
    /// cash register's server when no host is configured, on StatusUploadPort.
    /// </summary>
    public class ScoStatusPublisher
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ScoStatusPublisher));

        public static bool IsConnectionWithTransactionalServiceEstablished(CashRegisterIdentity identity)
        {
            // True only when an identity is present and its register number is not empty.
            return !string.IsNullOrEmpty(identity?.CashRegisterNumber);
        }

        public void Publish(CashRegisterIdentity identity, ScoStatus status)
        {
            var configuration = RemoteManagementConfiguration.Instance;
            var host = string.IsNullOrEmpty(configuration.StatusUploadHost) ? identity.CashRegisterServerHost : configuration.StatusUploadHost;
            var client = new RestClient($"http://{host}:{configuration.StatusUploadPort}/");
            var request = new RestRequest(configuration.UriPath + "status", Method.POST);
            request.AddParameter("application/json", JsonConvert.SerializeObject(status), ParameterType.RequestBody);

            // A tries setting of zero or less still makes one attempt; for example, 0 gives 1 try
            // and 3 gives up to 3.
            var tries = Math.Max(1, configuration.StatusUploadConnectionTries);
            for (var i = 0; i < tries; i++)
            {
                // Tries follow one another with no delay. Each failed try is logged with its
                // status code and error message, and after the last one the method returns without
                // telling the caller.
                var response = client.Execute(request);
                if (response.IsSuccessful)
                    return;

                logger.Warn($"Status upload to {client.BaseUrl} failed: {response.StatusCode} {response.ErrorMessage}");
            }
        }
    }
}
