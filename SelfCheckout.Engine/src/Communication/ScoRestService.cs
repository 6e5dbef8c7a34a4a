/*
 * Calls the cash register's REST interface, whose base address is built once from the
 * CashRegisterConnection Address and Port settings. Most public methods stamp the request object
 * with a fresh MessageGuid, attach it as a JSON body or a parameter and pass it to Execute, which
 * sends it with a new RestClient and retries failures up to the configured ConnectionTries.
 * Execute returns the deserialized body on HTTP 200, returns a failed response object for a 500
 * that persists through the retries, and throws for other failures. Logging goes through a
 * strategy, either debug output or nothing.
 */
namespace SelfCheckout.Engine.Communication
{
    using System.Linq;
    using System.Net;

    using Core.Configuration;

    using log4net;

    using Newtonsoft.Json;

    using RestSharp;
    using RestSharp.Deserializers;
    using RestSharp.Serialization.Json;

    using SelfCheckout.CashRegister.Requests;
    using SelfCheckout.CashRegister.Responses;
    using SelfCheckout.Engine.Communication.Interfaces;
    using SelfCheckout.Tools.Communication;

    using System;

    public class ScoRestService : IScoService
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(ScoRestService));
        private readonly Uri url;
        private readonly ILoggingStrategy defaultLoggingStrategy;

        public ScoRestService()
        {
            // Address and port are read only here, so a configuration change takes effect only in
            // a newly built instance.
            this.url = new Uri(string.Format("http://{0}:{1}/Sco/v1", Config.Root["CashRegisterConnection"]["Address"].GetString(), Config.Root["CashRegisterConnection"]["Port"].GetInt()));
            this.defaultLoggingStrategy = new DefaultLoggingStrategy(this.logger);
        }

        public LoginResult Login(LoginRequest loginRequest)
        {
            // Each call overwrites the caller's MessageGuid with a new GUID; retries inside
            // Execute resend the same request object and so the same GUID.
            loginRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("login", Method.POST);
            request.AddJsonBody(loginRequest);
            return this.Execute<LoginResult>(request);
        }

        public OpenTransactionResult OpenTransaction(OpenTransactionRequest openTransactionRequest)
        {
            openTransactionRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("openTransaction", Method.POST);
            request.AddJsonBody(openTransactionRequest);
            return this.Execute<OpenTransactionResult>(request);
        }

        public GetItemResult GetItemDetails(string itemCode)
        {
            // A null or empty code is answered locally with InvalidArgument, without a network
            // call.
            if (string.IsNullOrEmpty(itemCode))
            {
                return new GetItemResult { Success = false, ErrorType = ErrorType.InvalidArgument };
            }

            var request = new RestRequest("getItemDetails", Method.GET);
            // On a GET, RestSharp sends this parameter in the query string.
            request.AddParameter("ItemCode", itemCode);
            return this.Execute<GetItemResult>(request);
        }

        public AddItemResult AddItem(AddItemRequest addItemRequest)
        {
            addItemRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("addItem", Method.POST);
            request.AddJsonBody(addItemRequest);
            return this.Execute<AddItemResult>(request);
        }

        /// <summary>
        /// Loyalty cards are answered with the same AddItemResult type as items; AddBoardingPass
        /// and AddDocument do likewise.
        /// </summary>
        public AddItemResult AddLoyaltyCard(AddLoyaltyCardRequest addLoyaltyCardRequest)
        {
            addLoyaltyCardRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("addLoyaltyCard", Method.POST);
            request.AddJsonBody(addLoyaltyCardRequest);
            return this.Execute<AddItemResult>(request);
        }

        /// <summary>
        /// Makes a single attempt for a bare JSON boolean without Execute's retries or logging: a
        /// transport error is rethrown and any status other than 200 raises an exception.
        /// </summary>
        public bool IsCurrentReceiptStarted()
        {
            var client = new RestClient(this.url);
            var request = new RestRequest("isCurrentReceiptStarted", Method.GET);
            client.ClearHandlers();
            // int.MaxValue milliseconds means the client effectively never times out, so an
            // unresponsive server blocks the caller.
            client.Timeout = int.MaxValue;
            client.AddHandler("application/json", new JsonDeserializer());
            var response = client.Execute<bool>(request);
            if (response.ErrorException != null)
            {
                throw response.ErrorException;
            }

            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new Exception("Status code " + response.StatusCode + " is not supported");
            }

            return response.Data;
        }

        public VoidTransactionResult VoidTransaction(VoidTransactionRequest voidTransaction)
        {
            voidTransaction.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("voidTransaction", Method.POST);
            request.AddJsonBody(voidTransaction);
            return this.Execute<VoidTransactionResult>(request);
        }

        public AddTenderResult AddTender(PaymentRequest paymentRequest)
        {
            paymentRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("addTender", Method.POST);
            request.AddJsonBody(paymentRequest);
            return this.Execute<AddTenderResult>(request);
        }

        public CashRegisterInfo GetCashRegisterInfo()
        {
            var request = new RestRequest("getInfo", Method.GET);
            // NullLoggingStrategy keeps both request and response out of the log.
            return this.Execute<CashRegisterInfo>(request, new NullLoggingStrategy());
        }

        public VoidEntryResult VoidEntry(VoidEntryRequest voidEntryRequest)
        {
            voidEntryRequest.MessageGuid = Guid.NewGuid().ToString();
            return this.Post<VoidEntryResult, VoidEntryRequest>("voidEntry", voidEntryRequest);
        }

        /// <summary>
        /// Shared shortcut for a POST with a JSON body; setting MessageGuid is left to the caller.
        /// </summary>
        private TResponse Post<TResponse, TRequest>(string path, TRequest parameter) where TResponse : Response, new()
        {
            var request = new RestRequest(path, Method.POST);
            request.AddJsonBody(parameter);
            return this.Execute<TResponse>(request);
        }

        public SpecialFunctionResult RunSpecialOperation(string specialOperationName)
        {
            // The operation name becomes part of the path, for example "specialOperation/X", and
            // no body is sent.
            var request = new RestRequest("specialOperation/" + specialOperationName, Method.POST);
            return this.Execute<SpecialFunctionResult>(request);
        }

        public LogoutResult LogOut(LogoutRequest logoutRequest)
        {
            logoutRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("logout", Method.POST);
            request.AddJsonBody(logoutRequest);
            return this.Execute<LogoutResult>(request);
        }

        public PriceChangeResult ChangePrice(PriceChangeInfo priceChangeInfo)
        {
            priceChangeInfo.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("changePrice", Method.POST);
            request.AddJsonBody(priceChangeInfo);
            return this.Execute<PriceChangeResult>(request);
        }

        /// <summary>
        /// No MessageGuid is set here, and NullLoggingStrategy keeps the exchange out of the log.
        /// </summary>
        public VerifyUserResponse VerifyUser(VerifyUserRequest verifyUserRequest)
		{
            var request = new RestRequest("verifyUser", Method.POST);
            request.AddJsonBody(verifyUserRequest);
            return this.Execute<VerifyUserResponse>(request, new NullLoggingStrategy());
        }

        /// <summary>
        /// Also sent without a new MessageGuid and without logging.
        /// </summary>
        public VerifyPermissionResult VerifyUserRights(VerifyPermissionsRequest verifyPermissionsRequest)
        {
            var request = new RestRequest("verifyAccessRights", Method.POST);
            request.AddJsonBody(verifyPermissionsRequest);
            return this.Execute<VerifyPermissionResult>(request, new NullLoggingStrategy());
        }

        public GetNfcCardDataResult GetNfcCardData(GetNfcCardDataRequest getNfcCardDataRequest)
        {
            getNfcCardDataRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("getNfcCardData", Method.POST);
            request.AddJsonBody(getNfcCardDataRequest);
            return this.Execute<GetNfcCardDataResult>(request);
        }

        public AddPaymentOrderResult AddPaymentOrderByToken(GetPaymentOrderByTokenRequest getPaymentOrderByTokenRequest)
        {
            getPaymentOrderByTokenRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("addPaymentOrderByToken", Method.POST);
            request.AddJsonBody(getPaymentOrderByTokenRequest);
            return this.Execute<AddPaymentOrderResult>(request);
        }

        public AddItemResult AddBoardingPass(AddBoardingPassRequest addBoardingPassRequest)
        {
            addBoardingPassRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("addBoardingPass", Method.POST);
            request.AddJsonBody(addBoardingPassRequest);
            return this.Execute<AddItemResult>(request);
        }

        public DiscountsPerArticleResponse GetDiscountsPerArticle(DiscountsPerArticleRequest discountPerArticleRequest)
        {
            discountPerArticleRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("discountsPerArticle", Method.POST);
            request.AddJsonBody(discountPerArticleRequest);
            return this.Execute<DiscountsPerArticleResponse>(request);
        }

        public BeginEnteringPaymentResponse BeginEnteringPayment(BeginEnteringPaymentRequest beginEnteringPaymentRequest)
        {
            beginEnteringPaymentRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("beginEnteringPayment", Method.POST);
            request.AddJsonBody(beginEnteringPaymentRequest);
            return this.Execute<BeginEnteringPaymentResponse>(request);
        }

        public EndEnteringPaymentResponse EndEnteringPayment(EndEnteringPaymentRequest endEnteringPaymentRequest)
        {
            endEnteringPaymentRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("endEnteringPayment", Method.POST);
            request.AddJsonBody(endEnteringPaymentRequest);
            return this.Execute<EndEnteringPaymentResponse>(request);
        }

        public AddItemResult AddDocument(AddDocumentRequest addDocumentRequest)
        {
            addDocumentRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("addDocument", Method.POST);
            request.AddJsonBody(addDocumentRequest);
            return this.Execute<AddItemResult>(request);
        }

        /// <summary>
        /// The result is discarded; failures still surface as exceptions from Execute once retries
        /// run out, but a persistent 500 yields a failed result that nobody reads.
        /// </summary>
        public void RequestShutdown()
        {
            var parameters = new ShutdownRequest { MessageGuid = Guid.NewGuid().ToString() };
            var request = new RestRequest("requestShutdown", Method.POST);
            request.AddJsonBody(parameters);
            this.Execute<ShutdownResult>(request);
        }

        public TransformToInvoiceResult TransformToInvoice(TransformToInvoiceRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("transformToInvoice", Method.POST);
            request.AddJsonBody(transformRequest);
            return this.Execute<TransformToInvoiceResult>(request);
        }

        public TransformToFullInvoiceResult TransformToFullInvoice(TransformToFullInvoiceRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("transformToFullInvoice", Method.POST);
            request.AddJsonBody(transformRequest);
            return this.Execute<TransformToFullInvoiceResult>(request);
        }

        public TransformToSimplifiedInvoiceResult TransformToSimplifiedInvoice(TransformToSimplifiedInvoiceRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("transformToSimplifiedInvoice", Method.POST);
            request.AddJsonBody(transformRequest);
            return this.Execute<TransformToSimplifiedInvoiceResult>(request);
        }

        public TransformToStandardReceiptWithNipResult TransformToStandardReceiptWithNip(TransformToStandardReceiptWithNipRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("transformToStandardReceiptWithNip", Method.POST);
            request.AddJsonBody(transformRequest);
            return this.Execute<TransformToStandardReceiptWithNipResult>(request);
        }

        public TransformToStandardReceiptResult TransformToStandardReceipt(TransformToStandardReceiptRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();
            var request = new RestRequest("transformToStandardReceipt", Method.POST);
            request.AddJsonBody(transformRequest);
            return this.Execute<TransformToStandardReceiptResult>(request);
        }

        private TResponse Execute<TResponse>(RestRequest request) where TResponse : Response, new()
        {
            return this.Execute<TResponse>(request, this.defaultLoggingStrategy);
        }

        /// <summary>
        /// tries counts retries, not attempts: with ConnectionTries 2 the request is sent at tries
        /// 0, 1 and 2, so three times, and the third failure ends the loop; with 0 there is one
        /// attempt. Retries follow at once, with no delay.
        /// </summary>
        private TResponse Execute<TResponse>(RestRequest request, ILoggingStrategy loggingStrategy) where TResponse : Response, new()
        {
            // A fresh client per call, with its default handlers removed and one JSON deserializer
            // added, so bodies are deserialized only for the application/json content type.
            var client = new RestClient(this.url);
            client.ClearHandlers();
            // Same unlimited timeout as IsCurrentReceiptStarted: each attempt waits for the server
            // as long as it takes, and retries follow only failures the transport reports.
            client.Timeout = int.MaxValue;
            client.AddHandler("application/json", new JsonDeserializer());

            int maxTries = Config.Root["CashRegisterConnection"]["ConnectionTries"].GetInt();
            int tries = 0;

            while (true)
            {
                DateTime startTime = DateTime.Now;
                IRestResponse<TResponse> response;
                try
                {
                    loggingStrategy.LogRequest(client, request);
                    response = client.Execute<TResponse>(request);
                }
                catch (Exception exception)
                {
                    // An exception from Execute itself is logged and retried; on the last attempt
                    // the original exception is rethrown with its stack.
                    DateTime errorTime = DateTime.Now;
                    loggingStrategy.LogFailure(client, request, exception, startTime, errorTime);
                    if (tries >= maxTries)
                    {
                        throw;
                    }

                    // continue skips the checks below, because response was never assigned on this
                    // path.
                    tries++;
                    continue;
                }

                // Only 200 counts as success; any other 2xx code falls through to the retry
                // branches.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    DateTime endTime = DateTime.Now;
                    loggingStrategy.LogSuccess(client, request, response, startTime, endTime);
                    return response.Data;
                }

                // A response carrying ErrorException is treated as a transport failure, whatever
                // its status code.
                if (response.ErrorException != null)
                {
                    DateTime errorTime = DateTime.Now;
                    loggingStrategy.LogFailure(client, request, response.ErrorException, startTime, errorTime);
                    if (tries >= maxTries)
                    {
                        throw response.ErrorException;
                    }

                    tries++;
                }
                else if (response.StatusCode == HttpStatusCode.InternalServerError)
                {
                    // A 500 body is read as InternalExceptionData; its stack trace is logged and
                    // its message copied into a TResponse with Success false and
                    // ServerInternalError. That result is returned instead of thrown, but only
                    // after the last retry.
                    var jsonDeserializer = new JsonDeserializer();
                    var internalExceptionData = jsonDeserializer.Deserialize<InternalExceptionData>(response);
                    DateTime errorTime = DateTime.Now;
                    loggingStrategy.LogFailure(client, request, internalExceptionData.StackTrace, startTime, errorTime);
                    var resultWithException = new TResponse
                    {
                        Success = false,
                        ErrorMessage = internalExceptionData.Message,
                        ErrorType = ErrorType.ServerInternalError
                    };

                    if (tries >= maxTries)
                    {
                        return resultWithException;
                    }

                    tries++;
                }
                else
                {
                    // Any other status, such as 404 or 201, is retried and finally reported as an
                    // exception naming the code.
                    if (tries >= maxTries)
                    {
                        throw new Exception("Status code " + response.StatusCode + " is not supported");
                    }

                    tries++;
                }
            }
        }
    }

    /// <summary>
    /// Writes at debug level each request URL with its parameters as JSON, each raw response body
    /// and each failure, with the time between the start and end values the caller passes in.
    /// </summary>
    public class DefaultLoggingStrategy : ILoggingStrategy
    {
        private readonly ILog logger;

        public DefaultLoggingStrategy(ILog logger)
        {
            this.logger = logger;
        }

        public void LogRequest(RestClient client, IRestRequest request)
        {
            // BuildUri joins the client's base address with the request path and its query
            // parameters, so a GET shows its ItemCode in the logged URL.
            var url = client.BuildUri(request);

            // Each parameter is logged as an object with its name, its value and the name of its
            // parameter type.
            var parameters = JsonConvert.SerializeObject(
                request.Parameters.Select(parameter => new
                {
                    parameter.Name,
                    parameter.Value,
                    Type = parameter.Type.ToString()
                }));

            this.logger.Debug($"{url} REQUEST\n{parameters}");
        }

        /// <summary>
        /// Logs the raw response Content rather than the deserialized object, so the text appears
        /// even when Data could not be built.
        /// </summary>
        public void LogSuccess(RestClient client, IRestRequest request, IRestResponse response, DateTime executionStartTime, DateTime executionEndTime)
        {
            var url = client.BuildUri(request);
            // The difference of two DateTime.Now values is a TimeSpan, printed in the form
            // 00:00:00.1234567.
            var executionTime = executionEndTime - executionStartTime;

            this.logger.Debug($"{url} RESPONSE (execution time: {executionTime})\n{response.Content}");
        }

        public void LogFailure(RestClient client, IRestRequest request, Exception exception, DateTime executionStartTime, DateTime executionEndTime)
        {
            var url = client.BuildUri(request);
            var executionTime = executionEndTime - executionStartTime;

            this.logger.Debug($"{url} RESPONSE ERROR (execution time: {executionTime})\n{exception}");
        }

        /// <summary>
        /// Overload for failures known only as text, used by Execute for the stack trace of a 500.
        /// </summary>
        public void LogFailure(RestClient client, IRestRequest request, string message, DateTime executionStartTime, DateTime executionEndTime)
        {
            var url = client.BuildUri(request);
            var executionTime = executionEndTime - executionStartTime;

            this.logger.Debug($"{url} RESPONSE ERROR (execution time: {executionTime})\n{message}");
        }
    }

    /// <summary>
    /// Logging strategy that records nothing; the service uses it for cash register info, user
    /// verification and access-rights checks.
    /// </summary>
    internal class NullLoggingStrategy : ILoggingStrategy
    {
        public void LogRequest(RestClient client, IRestRequest request)
        {
        }

        public void LogSuccess(RestClient client, IRestRequest request, IRestResponse response, DateTime executionStartTime, DateTime executionEndTime)
        {
        }

        public void LogFailure(RestClient client, IRestRequest request, Exception exception, DateTime executionStartTime, DateTime executionEndTime)
        {
        }

        public void LogFailure(RestClient client, IRestRequest request, string message, DateTime executionStartTime, DateTime executionEndTime)
        {
        }
    }
}
