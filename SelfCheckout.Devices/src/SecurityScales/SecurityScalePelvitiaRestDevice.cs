/*
 * Implements the security scale as synchronous GET calls to a REST service. Each public operation
 * builds a URL from its arguments and the configured timeouts, adds a fresh GUID as messageid and
 * calls Execute, which returns the deserialized result type. Decimal3 quantities are turned into
 * whole units by Converters before they go into the URL. Execute retries every kind of failure
 * and, once the configured tries are used up, throws to the caller. Known error codes in parsed
 * responses are replaced by Polish texts from the Translations table. Init must run first, since
 * every address, retry count and timeout comes from configuration.
 */
using System;
using System.Collections.Generic;
using System.Net;
using CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Plugins;
using Core.Types;
using log4net;
using RestSharp;
using RestSharp.Deserializers;
using RestSharp.Serialization.Json;
using SelfCheckout.Tools.Communication;
using SelfCheckout.Tools.ErrorHandlers;

namespace SelfCheckout.Devices.SecurityScales
{
    class SecurityScalePelvitiaRestDevice : ISecurityScaleDevice
    {
        /// <summary>
        /// Holds the service address, retry count, timeouts and weight limits, which are read on
        /// every call.
        /// </summary>
        private readonly Configuration configuration = new Configuration();
        private readonly ILog logger = LogManager.GetLogger(typeof(SecurityScalePelvitiaRestDevice));
        /// <summary>
        /// Exceptions and transport errors in Execute report through this sink, which ends in
        /// logger.Error; 500 and other status failures do not.
        /// </summary>
        private readonly RepetitionActionSink restErrorSink;

        /// <summary>
        /// A new settings object is built on each read from the configuration's weight values,
        /// which start at 30000, 25000, 30 and 30 in the Configuration constructor.
        /// </summary>
        public SecurityScaleDeviceSettings Settings => new SecurityScaleDeviceSettings(
            configuration.ScoaadMaxWeight, 
            configuration.ScoaadMaxWeightWarning, 
            configuration.ScoaadGlobalTolerance,
            configuration.ScoaadInitialThreshold);

        public SecurityScalePelvitiaRestDevice()
        {
            restErrorSink = new RepetitionActionSink(message => logger.Error(message));
        }

        /// <summary>
        /// Each call builds its own RestClient and nothing is held between calls, so there is
        /// nothing to release.
        /// </summary>
        public void Dispose() { }

        public void Init(Node node)
        {
            // This must run before any request, since the URL, retries and timeouts all come from
            // configuration.
            Autoconf.Assemble(configuration, node);
        }

        /// <summary>
        /// Chooses one of four requests, checked in order. A light item whose quantity converts to
        /// exactly 1 uses LightItemCheck. A non-weighted item is checked against itemWeight with
        /// the non-weighted timeout. After that, a weight of zero or less sends "null" for the
        /// weight, and a positive weight is sent as given. Light items with any other quantity fall
        /// through to the later rules.
        /// </summary>
        public CheckItemResult CheckItem(string itemCode, Decimal3 itemQuantity, int itemWeight, bool isLightItem, bool isNonWeighted)
        {
            // A quantity below one whole unit converts to 0, so it never takes the light-item
            // path.
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            if (isLightItem && quantity == 1)
            {
                return CheckItemLight(itemCode);
            }

            if (isNonWeighted)
            {
                var result = CheckItem(itemCode, quantity, itemWeight, configuration.TimeoutToCheckForNonWeighted);
                // For non-weighted items any weight change counts as invalid. A DeltaWeight of 0
                // keeps the service's status, while any other value, e.g. 15, forces
                // InvalidOperationResult.
                result.Status = result.DeltaWeight == 0
                    ? result.Status
                    : OperationResponse.OperationStatusType.InvalidOperationResult;
                return result;
            }

            if (itemWeight <= 0)
            {
                return CheckItem(itemCode, quantity, configuration.TimeoutToCheckForResponse);
            }
            
            return CheckItem(itemCode, quantity, itemWeight, configuration.TimeoutToCheckForResponse);
            
        }

        public VoidItemResult VoidItem(string itemCode, long itemQuantity, bool isLightItem)
        {
            // Light items use LightItemVoid, which carries no quantity or timeout. Otherwise
            // itemQuantity is already a long and goes into the URL without conversion.
            return isLightItem
                ? VoidItemLight(itemCode)
                : VoidItem(itemCode, itemQuantity);
        }

        public ForceVoidItemResult ForceVoidItem(string itemCode, Decimal3 itemQuantity)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            // The quantity is converted and truncated the same way as in CheckItem; no timeout
            // segment is sent.
            var request = new RestRequest("VoidRemovedItem/{itemCode}/{quantity}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ForceVoidItemResult>(request);
        }

        public UnexpectedWeightChangeResult CheckForUnexpectedWeightChange()
        {
            var request = new RestRequest("UnexpectedWeightChange", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<UnexpectedWeightChangeResult>(request);
        }

        public ExpectedWeightChangeResult CheckForExpectedWeightChange(int weight)
        {
            // The weight argument fills the threshold segment, next to the response timeout from
            // configuration.
            var request = new RestRequest("ReadChangedWeight/{timeout}/{threshold}", Method.GET);
            request.AddParameter("timeout", configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("threshold", weight, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ExpectedWeightChangeResult>(request);
        }

        public StartTransactionResult StartTransaction()
        {
            var request = new RestRequest("StartTransaction", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<StartTransactionResult>(request);
        }

        public EndTransactionResult EndTransaction()
        {
            var request = new RestRequest("FinishTransaction", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<EndTransactionResult>(request);
        }

        public SoftZeroResult SoftZero()
        {
            var request = new RestRequest("SoftZero", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<SoftZeroResult>(request);
        }

        public IsZeroResult IsZero()
        {
            var request = new RestRequest("IsZero/{timeout}", Method.GET);
            request.AddParameter("timeout", configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<IsZeroResult>(request);
        }

        public ReturnLastItemResult ReturnLastItem()
        {
            var request = new RestRequest("ReturnLastItem/{timeout}", Method.GET);
            request.AddParameter("timeout", configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ReturnLastItemResult>(request);
        }

        public RemoveLastItemResult RemoveLastItem()
        {
            var request = new RestRequest("RemoveLastItem/{timeout}", Method.GET);
            request.AddParameter("timeout", configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<RemoveLastItemResult>(request);
        }

        /// <summary>
        /// Uses the RestoreOriginalBagWeight endpoint with the response timeout.
        /// </summary>
        public RestoreOriginalBagWeightResult CheckForUnexpectedWeightChangeCleared()
        {
            var request = new RestRequest("RestoreOriginalBagWeight/{timeout}", Method.GET);
            request.AddParameter("timeout", configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<RestoreOriginalBagWeightResult>(request);
        }

        public SetWeightResult SetWeight(
            string itemCode,
            Decimal3 itemQuantity,
            int itemWeight,
            int itemWeightToleranceInPermille,
            bool isLightItem)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            // A tolerance of zero or less puts the literal "null" in the tolerance segment; a
            // positive one goes through SetWeightWithTolerance.
            return itemWeightToleranceInPermille <= 0
                ? SetWeightWithDefaultTolerance(itemCode, quantity, itemWeight, isLightItem)
                : SetWeightWithTolerance(itemCode, quantity, itemWeight, itemWeightToleranceInPermille, isLightItem);
        }

        private SetWeightResult SetWeightWithTolerance(
            string itemCode,
            long itemQuantity,
            int itemWeight,
            int itemWeightToleranceInPermille,
            bool isLightItem)
        {
            var request = new RestRequest("/SetWeight/{itemCode}/{isLightItem}/{weight}/{tolerance}/{quantity}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("isLightItem", isLightItem, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            // The per-mille value is divided by 10 with integer division, e.g. 125 becomes 12 and
            // 9 becomes 0, so small positive tolerances are sent as 0.
            request.AddParameter("tolerance", itemWeightToleranceInPermille / 10, ParameterType.UrlSegment);
            request.AddParameter("quantity", itemQuantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<SetWeightResult>(request);
        }

        private SetWeightResult SetWeightWithDefaultTolerance(string itemCode, long itemQuantity, int itemWeight, bool isLightItem)
        {
            // Same path as SetWeightWithTolerance, except that the tolerance position holds the
            // literal "null".
            var request = new RestRequest("/SetWeight/{itemCode}/{isLightItem}/{weight}/null/{quantity}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("isLightItem", isLightItem, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("quantity", itemQuantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<SetWeightResult>(request);
        }

        public StoreWeightResult StoreWeight(string itemCode, Decimal3 itemQuantity, int itemWeight)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            var request = new RestRequest("StoreWeight/{itemCode}/{weight}/{quantity}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<StoreWeightResult>(request);
        }

        public GetWeightsResult GetWeights(string itemCode)
        {
            var request = new RestRequest("ListItemWeights/{itemCode}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<GetWeightsResult>(request);
        }

        public ClearWeightsResult ClearWeights(string itemCode)
        {
            // Weight and quantity hold the literal "null"; the three-argument overload below fills
            // them.
            var request = new RestRequest("ClearWeights/{itemCode}/null/null", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ClearWeightsResult>(request);
        }

        public ClearWeightsResult ClearWeights(string itemCode, Decimal3 itemQuantity, int itemWeight)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            var request = new RestRequest("ClearWeights/{itemCode}/{weight}/{quantity}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ClearWeightsResult>(request);
        }

        public UpdateToleranceResult ClearTolerance(string itemCode)
        {
            // Sends the literal "null" where UpdateTolerance sends a number.
            var request = new RestRequest("UpdateTolerance/{itemCode}/null", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<UpdateToleranceResult>(request);
        }
    
        public UpdateToleranceResult UpdateTolerance(string itemCode, int tolerance)
        {
            var request = new RestRequest("UpdateTolerance/{itemCode}/{tolerance}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("tolerance", tolerance, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<UpdateToleranceResult>(request);
        }

        public UpdateLightItemFlagResult UpdateLightItemFlag(string itemCode, bool newLightItemValue)
        {
            var request = new RestRequest("SetLightItemFlag/{itemCode}/{isLightItem}", Method.GET);
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("isLightItem", newLightItemValue, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<UpdateLightItemFlagResult>(request);
        }

        public ReadWeightResult ConfirmCurrentBagScaleWeightOffset()
        {
            var request = new RestRequest("ConfirmBagScaleWeightOffset", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ReadWeightResult>(request);
        }

        public InterruptOperationResult InterruptPendingOperation()
        {
            var request = new RestRequest("InterruptOperation", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<InterruptOperationResult>(request);
        }

        public ReadWeightResult GetCurrentWeight()
        {
            var request = new RestRequest("ReadWeight", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ReadWeightResult>(request);
        }

        public ReadWeightResult GetCurrentBagScaleWeight()
        {
            var request = new RestRequest("GetBagScaleWeightOffset", Method.GET);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<ReadWeightResult>(request);
        }

        private CheckItemResult CheckItem(string barcode, long quantity, int itemWeight, int timeout)
        {
            var request = new RestRequest("CheckItem/{itemCode}/{timeout}/{quantity}/{itemWeight}", Method.GET);
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("timeout", timeout, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("itemWeight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<CheckItemResult>(request);
        }

        /// <summary>
        /// Used when the caller has no positive weight; the weight position is the literal "null".
        /// </summary>
        private CheckItemResult CheckItem(string barcode, long quantity, int timeout)
        {
            var request = new RestRequest("CheckItem/{itemCode}/{timeout}/{quantity}/null", Method.GET);
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("timeout", timeout, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<CheckItemResult>(request);
        }

        /// <summary>
        /// Called only when the converted quantity is 1, so only the item code is sent.
        /// </summary>
        private CheckItemResult CheckItemLight(string barcode)
        {
            var request = new RestRequest("LightItemCheck/{itemCode}", Method.GET);
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<CheckItemResult>(request);
        }

        private VoidItemResult VoidItem(string barcode, long quantity)
        {
            var request = new RestRequest("VoidItem/{itemCode}/{timeout}/{quantity}", Method.GET);
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("timeout", configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<VoidItemResult>(request);
        }

        private VoidItemResult VoidItemLight(string barcode)
        {
            var request = new RestRequest("LightItemVoid/{itemCode}", Method.GET);
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("messageid", CreateMessageId(), ParameterType.QueryString);
            return Execute<VoidItemResult>(request);
        }

        /// <summary>
        /// Sends the request synchronously and returns Data from the first 200 response. Every
        /// failure kind counts one attempt: a thrown exception, a transport error in
        /// ErrorException, a 500 or any other status. The loop retries at once with no pause, and
        /// once attempts reaches the configured tries the failure is thrown instead. Tries 2 means
        /// up to three sends; tries 0 or less means a single send.
        /// </summary>
        private T Execute<T>(IRestRequest request)
            where T : OperationResponse, new()
        {
            var client = new RestClient(configuration.ScoaadRestServiceUrl);
            client.ClearHandlers();
            // Int32.MaxValue milliseconds means RestSharp effectively never times out, so a call
            // waits until the service answers or the connection fails.
            client.Timeout = Int32.MaxValue;
            client.AddHandler("application/json", new JsonDeserializer());

            var tries = configuration.ScoaadRestServiceConnectionTries;
            var attempts = 0;
            while (true)
            {
                IRestResponse<T> response;
                try
                {
                    var beforeExecute = DateTime.Now;
                    response = client.Execute<T>(request);
                    var afterExecute = DateTime.Now;
                    var debugLog = string.Format("\nREQUEST: {0}\nRESPONSE: {1}\nEXECUTION TIME: ", client.BuildUri(response.Request), response.Content) 
                                   + string.Format("{0} TRY: {1} / {2}", afterExecute - beforeExecute, attempts + 1, tries);
                    logger.Debug(debugLog);
                    // Error codes are translated on every parsed response before the status is
                    // checked; a null Data passes through unchanged.
                    TranslateErrorsIfRequired(response.Data);
                }
                catch (Exception exception)
                {
                    // Exceptions thrown while sending, logging or translating land here. On the
                    // last attempt the original exception is rethrown unchanged.
                    var debugLog = string.Format(
                        "\nREQUEST: {0}\nERROR: {1}  TRY: {2} / {3}",
                        client.BuildUri(request),
                        exception.Message,
                        attempts + 1,
                        tries);

                    logger.Debug(debugLog);
                    restErrorSink.Execute("Rest error: " + exception.Message);
                
                    if (attempts >= tries)
                        throw;

                    ++attempts;
                    continue;
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // Data may still carry OperationResponse errors, already translated, for the
                    // caller to inspect.
                    return response.Data;
                }

                if (response.ErrorException != null)
                {
                    // The logged address joins the base URL with the built URI.
                    var address = string.Format("{0}/{1}", configuration.ScoaadRestServiceUrl, client.BuildUri(request));
                    restErrorSink.Execute(string.Format("Rest error for address: '{0}' because {1}", address, response.ErrorException.Message));
                    if (attempts >= tries)
                        throw response.ErrorException;

                    ++attempts;
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    var deserializer = new JsonDeserializer();
                    // The body of a 500 response is parsed as InternalExceptionData, and its
                    // Message becomes the text of the exception thrown after the last try.
                    var internalException = deserializer.Deserialize<InternalExceptionData>(response);
                    if (attempts >= tries)
                        throw new Exception(internalException.Message);

                    ++attempts;
                }
                else
                {
                    // Any other status is retried the same way and then named in the thrown
                    // message, e.g. 404 gives "Status code NotFound is not supported".
                    if (attempts >= tries)
                        throw new Exception("Status code " + response.StatusCode + " is not supported");

                    ++attempts;
                }
            }
        }

        private string CreateMessageId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Only the seven codes listed, 100 to 107 without 105, are replaced; any other code keeps
        /// the service's own text.
        /// </summary>
        private static readonly Dictionary<int, string> Translations = new Dictionary<int, string>
        {
            { 100, "wykonano niewłaściwą operację" },
            { 101, "błąd podczas wykonywania operacji" },
            { 102, "urządzenie jest niedostępne" },
            { 103, "błąd komunikacji z wagą" },
            { 104, "nie można odczytać stanu wagi" },
            { 106, "błąd synchronizacji" },
            { 107, "błąd wewnętrzny" }
        };

        /// <summary>
        /// Overwrites the ErrorText of each matching error and empties its ExtendedError, so only
        /// the table text remains. A null response or a null Errors list leaves nothing to do.
        /// </summary>
        public static void TranslateErrorsIfRequired<T>(T response) where T : OperationResponse, new()
        {
            response?.Errors?.ForEach(e =>
            {
                string message;
                if (Translations.TryGetValue(e.ErrorCode, out message))
                {
                    e.ErrorText = message;
                    e.ExtendedError = string.Empty;
                }
            });
        }

        private class Configuration
        {
            private int timeoutToCheckForNonWeighted;

            public Configuration()
            {
                ScoaadMaxWeight = 30000;
                ScoaadMaxWeightWarning = 25000;
                ScoaadGlobalTolerance = 30;
                ScoaadInitialThreshold = 30;
            }

            public string ScoaadRestServiceUrl { get; set; }
            public int ScoaadRestServiceConnectionTries { get; set; }
            public int TimeoutToCheckForResponse { get; set; }
            /// <summary>
            /// A value of zero or less falls back to TimeoutToCheckForResponse. For example, an
            /// unset field (0) with a response timeout of 5000 yields 5000.
            /// </summary>
            public int TimeoutToCheckForNonWeighted
            {
                get
                {
                    return timeoutToCheckForNonWeighted <= 0
                        ? TimeoutToCheckForResponse
                        : timeoutToCheckForNonWeighted;
                }
                set
                {
                    timeoutToCheckForNonWeighted = value;
                }
            }
            public int ScoaadMaxWeight { get; set; }
            public int ScoaadMaxWeightWarning { get; set; }
            public int ScoaadGlobalTolerance { get; set; }
            public int ScoaadInitialThreshold { get; set; }
        }

        private class Converters
        {
            /// <summary>
            /// The stored value is divided by 1000 and the int cast truncates toward zero, e.g.
            /// 2500 becomes 2 and 999 becomes 0.
            /// </summary>
            public static int ToPelvitiaQuantity(Decimal3 quantity) => (int) (quantity.ToDBStorageType() / 1000);
        }
    }
}
