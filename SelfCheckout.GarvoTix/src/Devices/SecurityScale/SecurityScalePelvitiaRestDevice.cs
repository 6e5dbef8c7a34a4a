/*
 * Implements ISecurityScaleDevice as a blocking client of a REST service. Each operation builds a
 * GET request whose path segments carry the item code, quantity, weight, tolerance or timeout. It
 * adds a fresh GUID as messageid and runs the request through Execute, which retries and then
 * either returns the deserialized result or throws. Converters reduce Decimal3 quantities to whole
 * units. Flags such as light item, non-weighted item, missing weight or missing tolerance pick a
 * different endpoint or put a literal null segment in the path. For error codes in Translations,
 * the replaced error text is returned instead of the service's own.
 */
using SelfCheckout.Devices.SecurityScales;

namespace SelfCheckout.GarvoTix.Devices.SecurityScale
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using log4net;
    using RestSharp;
    using RestSharp.Serialization.Json;
    using SelfCheckout.GarvoTix.Configurations;
    using SelfCheckout.Tools.Communication;
    using SelfCheckout.Tools.ErrorHandlers;

    /// <summary>
    /// Apart from the configuration, no state is kept between calls, and each Execute builds its
    /// own RestClient.
    /// </summary>
    class SecurityScalePelvitiaRestDevice : ISecurityScaleDevice
    {
        /// <summary>
        /// Supplies the URL, try count, timeouts and weight limits. It is read on every call, not
        /// copied.
        /// </summary>
        readonly SecurityScaleConfiguration configuration;
        readonly ILog logger = LogManager.GetLogger(typeof(SecurityScalePelvitiaRestDevice));
        /// <summary>
        /// Only exceptions thrown during a request and RestSharp's own recorded errors are reported
        /// here. Non-200 statuses without such an error are not.
        /// </summary>
        private readonly RepetitionActionSink restErrorSink;

        public SecurityScalePelvitiaRestDevice([Core.Types.NotNull] SecurityScaleConfiguration configuration)
        {
            this.configuration = configuration;
            this.restErrorSink = new RepetitionActionSink(message => { this.logger.Error(message); });
        }

        /// <summary>
        /// A new SecurityScaleDeviceSettings is built on every read, from the configuration values
        /// at that moment.
        /// </summary>
        public SecurityScaleDeviceSettings Settings
        {
            get
            {
                return new SecurityScaleDeviceSettings(
                    this.configuration.MaxWeight,
                    this.configuration.MaxWeightWarning,
                    this.configuration.GlobalTolerance,
                    this.configuration.InitialThreshold);
            }
        }

        /// <summary>
        /// Chooses one of four requests. A light item whose converted quantity is exactly 1 goes to
        /// LightItemCheck, even when it is also non-weighted. A non-weighted item is checked with
        /// its weight under the non-weighted timeout. Otherwise, a weight of zero or less sends a
        /// literal null weight, and a positive weight is sent as given. A light item with quantity
        /// 2 falls through to the weighted checks.
        /// </summary>
        public CheckItemResult CheckItem(string itemCode, Core.Types.Decimal3 itemQuantity, int itemWeight, bool isLightItem, bool isNonWeighted)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            if (isLightItem && quantity == 1)
            {
                return this.CheckItemLight(itemCode);
            }

            if (isNonWeighted)
            {
                var response = this.CheckItem(itemCode, quantity, itemWeight, this.TimeoutToCheckForNonWeighted);
                // A non-weighted item must leave the scale unchanged. A reply with DeltaWeight 5
                // is marked InvalidOperationResult whatever status the service gave, while
                // DeltaWeight 0 keeps the service's status.
                response.Status = response.DeltaWeight == 0
                    ? response.Status
                    : OperationResponse.OperationStatusType.InvalidOperationResult;
                return response;
            }

            return itemWeight <= 0
                ? this.CheckItem(itemCode, quantity, this.configuration.TimeoutToCheckForResponse)
                : this.CheckItem(itemCode, quantity, itemWeight, this.configuration.TimeoutToCheckForResponse);
        }

        /// <summary>
        /// A light item goes to LightItemVoid with neither quantity nor timeout. Otherwise the long
        /// quantity is sent without the Decimal3 conversion that CheckItem applies.
        /// </summary>
        public VoidItemResult VoidItem(string itemCode, long itemQuantity, bool isLightItem)
        {
            return isLightItem ? this.VoidItemLight(itemCode) : this.VoidItem(itemCode, itemQuantity);
        }

        /// <summary>
        /// Unlike VoidItem, the path here has no timeout segment and no light-item branch.
        /// </summary>
        public ForceVoidItemResult ForceVoidItem(string itemCode, Core.Types.Decimal3 itemQuantity)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            var request = new RestRequest("VoidRemovedItem/{itemCode}/{quantity}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ForceVoidItemResult>(request);
            return response;
        }

        public UnexpectedWeightChangeResult CheckForUnexpectedWeightChange()
        {
            var request = new RestRequest("UnexpectedWeightChange") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<UnexpectedWeightChangeResult>(request);
            return response;
        }

        /// <summary>
        /// The caller's weight fills the threshold segment, and the timeout is the general response
        /// timeout.
        /// </summary>
        public ExpectedWeightChangeResult CheckForExpectedWeightChange(int weight)
        {
            var request = new RestRequest("ReadChangedWeight/{timeout}/{threshold}") { Method = Method.GET };
            request.AddParameter("timeout", this.configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("threshold", weight, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ExpectedWeightChangeResult>(request);
            return response;
        }

        public StartTransactionResult StartTransaction()
        {
            var request = new RestRequest("StartTransaction") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<StartTransactionResult>(request);
            return response;
        }

        /// <summary>
        /// Maps to the FinishTransaction endpoint.
        /// </summary>
        public EndTransactionResult EndTransaction()
        {
            var request = new RestRequest("FinishTransaction") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<EndTransactionResult>(request);
            return response;
        }

        public SoftZeroResult SoftZero()
        {
            var request = new RestRequest("SoftZero") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<SoftZeroResult>(request);
            return response;
        }

        /// <summary>
        /// The response timeout is sent in the path, and the same is true for the three calls
        /// below.
        /// </summary>
        public IsZeroResult IsZero()
        {
            var request = new RestRequest("IsZero/{timeout}") { Method = Method.GET };
            request.AddParameter("timeout", this.configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<IsZeroResult>(request);
            return response;
        }

        public ReturnLastItemResult ReturnLastItem()
        {
            var request = new RestRequest("ReturnLastItem/{timeout}") { Method = Method.GET };
            request.AddParameter("timeout", this.configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ReturnLastItemResult>(request);
            return response;
        }

        public RemoveLastItemResult RemoveLastItem()
        {
            var request = new RestRequest("RemoveLastItem/{timeout}") { Method = Method.GET };
            request.AddParameter("timeout", this.configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<RemoveLastItemResult>(request);
            return response;
        }

        /// <summary>
        /// Calls the RestoreOriginalBagWeight endpoint with the response timeout.
        /// </summary>
        public RestoreOriginalBagWeightResult CheckForUnexpectedWeightChangeCleared()
        {
            var request = new RestRequest("RestoreOriginalBagWeight/{timeout}") { Method = Method.GET };
            request.AddParameter("timeout", this.configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<RestoreOriginalBagWeightResult>(request);
            return response;
        }

        /// <summary>
        /// A tolerance of zero or less selects the endpoint that sends null for tolerance. A
        /// positive tolerance is converted and sent by SetWeightWithTolerance.
        /// </summary>
        public SetWeightResult SetWeight(string itemCode, Core.Types.Decimal3 itemQuantity, int itemWeight, int itemWeightToleranceInPermille, bool isLightItem)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            if (itemWeightToleranceInPermille <= 0)
            {
                return this.SetWeightWithDefaultTolerance(itemCode, quantity, itemWeight, isLightItem);
            }

            return this.SetWeightWithTolerance(itemCode, quantity, itemWeight, itemWeightToleranceInPermille, isLightItem);
        }

        private SetWeightResult SetWeightWithTolerance(string itemCode, long itemQuantity, int itemWeight, int itemWeightToleranceInPermille, bool isLightItem)
        {
            var request = new RestRequest("/SetWeight/{itemCode}/{isLightItem}/{weight}/{tolerance}/{quantity}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("isLightItem", isLightItem, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            // Integer division by 10, so 25 permille is sent as 2 and anything below 10 permille
            // is sent as 0.
            request.AddParameter("tolerance", (itemWeightToleranceInPermille / 10), ParameterType.UrlSegment);
            request.AddParameter("quantity", itemQuantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<SetWeightResult>(request);
            return response;
        }

        private SetWeightResult SetWeightWithDefaultTolerance(string itemCode, long itemQuantity, int itemWeight, bool isLightItem)
        {
            // A literal null segment takes the tolerance's place in the path.
            var request = new RestRequest("/SetWeight/{itemCode}/{isLightItem}/{weight}/null/{quantity}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("isLightItem", isLightItem, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("quantity", itemQuantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<SetWeightResult>(request);
            return response;
        }

        public StoreWeightResult StoreWeight(string itemCode, Core.Types.Decimal3 itemQuantity, int itemWeight)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            var request = new RestRequest("StoreWeight/{itemCode}/{weight}/{quantity}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<StoreWeightResult>(request);
            return response;
        }

        public GetWeightsResult GetWeights(string itemCode)
        {
            var request = new RestRequest("ListItemWeights/{itemCode}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<GetWeightsResult>(request);
            return response;
        }

        /// <summary>
        /// Both weight and quantity are a literal null in the path here, while the overload below
        /// fills both.
        /// </summary>
        public ClearWeightsResult ClearWeights(string itemCode)
        {
            var request = new RestRequest("ClearWeights/{itemCode}/null/null") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ClearWeightsResult>(request);
            return response;
        }

        public ClearWeightsResult ClearWeights(string itemCode, Core.Types.Decimal3 itemQuantity, int itemWeight)
        {
            var quantity = Converters.ToPelvitiaQuantity(itemQuantity);
            var request = new RestRequest("ClearWeights/{itemCode}/{weight}/{quantity}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("weight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ClearWeightsResult>(request);
            return response;
        }

        /// <summary>
        /// Uses the same endpoint as UpdateTolerance, with null in the tolerance slot.
        /// </summary>
        public UpdateToleranceResult ClearTolerance(string itemCode)
        {
            var request = new RestRequest("UpdateTolerance/{itemCode}/null") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<UpdateToleranceResult>(request);
            return response;
        }

        /// <summary>
        /// The tolerance is sent unchanged, unlike SetWeight, which divides permille by 10 first.
        /// </summary>
        public UpdateToleranceResult UpdateTolerance(string itemCode, int tolerance)
        {
            var request = new RestRequest("UpdateTolerance/{itemCode}/{tolerance}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("tolerance", tolerance, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<UpdateToleranceResult>(request);
            return response;
        }

        public UpdateLightItemFlagResult UpdateLightItemFlag(string itemCode, bool newLightItemValue)
        {
            var request = new RestRequest("SetLightItemFlag/{itemCode}/{isLightItem}") { Method = Method.GET };
            request.AddParameter("itemCode", itemCode, ParameterType.UrlSegment);
            request.AddParameter("isLightItem", newLightItemValue, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<UpdateLightItemFlagResult>(request);
            return response;
        }

        /// <summary>
        /// Calls ConfirmBagScaleWeightOffset and returns the reply as a ReadWeightResult.
        /// </summary>
        public ReadWeightResult ConfirmCurrentBagScaleWeightOffset()
        {
            var request = new RestRequest("ConfirmBagScaleWeightOffset") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ReadWeightResult>(request);
            return response;
        }

        public InterruptOperationResult InterruptPendingOperation()
        {
            var request = new RestRequest("InterruptOperation") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<InterruptOperationResult>(request);
            return response;
        }

        public ReadWeightResult GetCurrentWeight()
        {
            var request = new RestRequest("ReadWeight") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ReadWeightResult>(request);
            return response;
        }

        /// <summary>
        /// Reads through the GetBagScaleWeightOffset endpoint, not ReadWeight.
        /// </summary>
        public ReadWeightResult GetCurrentBagScaleWeight()
        {
            var request = new RestRequest("GetBagScaleWeightOffset") { Method = Method.GET };
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<ReadWeightResult>(request);
            return response;
        }

        private CheckItemResult CheckItem(string barcode, long quantity, int itemWeight, int timeout)
        {
            var request = new RestRequest("CheckItem/{itemCode}/{timeout}/{quantity}/{itemWeight}") { Method = Method.GET };
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("timeout", timeout, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("itemWeight", itemWeight, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<CheckItemResult>(request);
            return response;
        }

        private CheckItemResult CheckItem(string barcode, long quantity, int timeout)
        {
            // A literal null stands in the weight slot, which is used when CheckItem receives a
            // weight of zero or less.
            var request = new RestRequest("CheckItem/{itemCode}/{timeout}/{quantity}/null") { Method = Method.GET };
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("timeout", timeout, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<CheckItemResult>(request);
            return response;
        }

        private CheckItemResult CheckItemLight(string barcode)
        {
            var request = new RestRequest("LightItemCheck/{itemCode}") { Method = Method.GET };
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<CheckItemResult>(request);
            return response;
        }

        /// <summary>
        /// The timeout is always the general response timeout, never the non-weighted one.
        /// </summary>
        private VoidItemResult VoidItem(string barcode, long quantity)
        {
            var request = new RestRequest("VoidItem/{itemCode}/{timeout}/{quantity}") { Method = Method.GET };
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("timeout", this.configuration.TimeoutToCheckForResponse, ParameterType.UrlSegment);
            request.AddParameter("quantity", quantity, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<VoidItemResult>(request);
            return response;
        }

        private VoidItemResult VoidItemLight(string barcode)
        {
            var request = new RestRequest("LightItemVoid/{itemCode}") { Method = Method.GET };
            request.AddParameter("itemCode", barcode, ParameterType.UrlSegment);
            request.AddParameter("messageid", this.CreateMessageId(), ParameterType.QueryString);

            var response = this.Execute<VoidItemResult>(request);
            return response;
        }

        /// <summary>
        /// Blocks the caller until a reply arrives or the last try fails. The counter starts at 0.
        /// Each failure throws once the counter has reached RestServiceConnectionTries and
        /// otherwise increments it and retries, so there are at most tries + 1 attempts. With 2
        /// tries, the first two failures retry and the third throws. With a negative value, the
        /// first failure throws. Only HTTP 200 returns, giving response.Data.
        /// </summary>
        private T Execute<T>(IRestRequest request) where T : OperationResponse, new()
        {
            var client = new RestClient(this.configuration.RestServiceUrl);
            client.ClearHandlers();
            // int.MaxValue milliseconds is about 24.8 days, so in practice the client never ends a
            // call by timing out.
            client.Timeout = int.MaxValue;
            client.AddHandler("application/json", new JsonDeserializer());
            var connectionTries = this.configuration.RestServiceConnectionTries;

            var counter = 0;
            while (true)
            {
                IRestResponse<T> response;
                try
                {
                    var start = DateTime.Now;
                    response = client.Execute<T>(request);
                    var end = DateTime.Now;
                    var message = string.Concat(
                        $"\nREQUEST: {client.BuildUri(response.Request)}\nRESPONSE: {response.Content}\nEXECUTION TIME: ",
                        $"{end - start} TRY: {counter + 1} / {connectionTries}");
                    this.logger.Debug(message);

                    // Runs on every reply, before its status is checked, and does nothing when
                    // Data or Errors is null.
                    TranslateErrorsIfRequired(response.Data);
                }
                catch (Exception e)
                {
                    var message =
                        $"\nREQUEST: {client.BuildUri(request)}\nERROR: {e.Message}  TRY: {counter + 1} / {connectionTries}";
                    this.logger.Debug(message);
                    this.restErrorSink.Execute($"Rest error: {e.Message}");

                    if (counter >= connectionTries)
                    {
                        // A bare throw keeps the original exception and its stack trace.
                        throw;
                    }

                    counter++;
                    continue;
                }

                if (response.StatusCode == HttpStatusCode.OK)
                {
                    return response.Data;
                }

                // Reported and retried; on the last try, RestSharp's own exception is thrown.
                if (response.ErrorException != null)
                {
                    var address = $"{this.configuration.RestServiceUrl}/{client.BuildUri(request)}";
                    this.restErrorSink.Execute($"Rest error for address: '{address}' because {response.ErrorException.Message}");
                    if (counter >= connectionTries)
                    {
                        throw response.ErrorException;
                    }

                    counter++;
                    continue;
                }

                if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    // The 500 body is read as InternalExceptionData, and its message becomes the
                    // exception text on the last try.
                    InternalExceptionData errorResponse = new JsonDeserializer().Deserialize<InternalExceptionData>(response);
                    if (counter >= connectionTries)
                    {
                        throw new Exception(errorResponse.Message);
                    }

                    counter++;
                    continue;
                }

                // Any other status, such as 404, is retried the same way and finally throws an
                // exception naming the status code.
                if (counter >= connectionTries)
                {
                    throw new Exception($"Status code {response.StatusCode} is not supported");
                }

                counter++;
            }
        }

        /// <summary>
        /// The id is fixed when the request is built, so retries inside Execute resend the same id.
        /// </summary>
        private string CreateMessageId()
        {
            return Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Changes the reply in place. Each error whose code is in Translations gets that fixed
        /// text and an empty ExtendedError. Code 103 is rewritten this way, while code 105, absent
        /// from the table, keeps the service's text.
        /// </summary>
        public static void TranslateErrorsIfRequired<T>(T response) where T : OperationResponse, new()
        {
            response?.Errors?.ForEach(
                e =>
                {
                    if (Translations.TryGetValue(e.ErrorCode, out var translation))
                    {
                        e.ErrorText = translation;
                        e.ExtendedError = string.Empty;
                    }
                });
        }

        /// <summary>
        /// The keys are 100 to 104 and 106 to 107, and any other code passes through unchanged.
        /// </summary>
        static readonly Dictionary<int, string> Translations = new Dictionary<int, string>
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
        /// Falls back to the general response timeout when the non-weighted value is zero or less.
        /// A setting of 0 with a response timeout of 3000 yields 3000.
        /// </summary>
        private int TimeoutToCheckForNonWeighted
        {
            get
            {
                if (this.configuration.TimeoutToCheckForNonWeighted <= 0)
                {
                    return this.configuration.TimeoutToCheckForResponse;
                }

                return this.configuration.TimeoutToCheckForNonWeighted;
            }
        }

        private static class Converters
        {
            public static int ToPelvitiaQuantity(Core.Types.Decimal3 quantity)
            {
                // The result of the division is truncated toward zero by the cast or by integer
                // division, so a stored value of 2500 is sent as 2.
                var value = quantity.ToDBStorageType() / 1000;
                return (int)value;
            }
        }
    }
}
