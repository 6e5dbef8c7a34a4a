/*
 * Client for the cash register's Sco REST API: each public method turns one lane operation into an
 * HTTP request against a base URL built from the CashRegisterConnection configuration, and returns
 * the typed reply. Most methods first stamp the caller's request object with a fresh MessageGuid
 * and attach it as a JSON body. They then send it through the shared RestClientAdapter via
 * Execute. Where the wire type differs from the result the engine uses, the reply is passed
 * through Converters. Configuration is read once in the constructor, so address, port and
 * connection-try count stay fixed for the life of the instance. IsCurrentReceiptStarted alone
 * skips the adapter and talks to RestSharp directly.
 */
using System;
using Core.Configuration;
using RestSharp;
using RestSharp.Serialization.Json;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Integration.Entities.Responses;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Communication.Interfaces;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Services;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using EndEnteringPaymentResponse = SelfCheckout.CashRegister.Integration.Entities.Responses.EndEnteringPaymentResponse;
using BeginEnteringPaymentResponse = SelfCheckout.CashRegister.Integration.Entities.Responses.BeginEnteringPaymentResponse;

namespace SelfCheckout.CashRegister.Integration.Services
{
    internal class ScoRestService : IScoService
    {
        /// <summary>
        /// Shared by every call except IsCurrentReceiptStarted, and built once from the base URL
        /// and the configured try count.
        /// </summary>
        private readonly RestClientAdapter restClient;
        private readonly Uri url;
        /// <summary>
        /// Used by the one-argument Execute overload; calls that pass their own strategy do not use
        /// it.
        /// </summary>
        private readonly ILoggingStrategy defaultLoggingStrategy;

        private readonly ILog logger = LogManager.GetLogger(typeof(ScoRestService));

        public ScoRestService()
        {
            url = new Uri($"http://{Config.Root["CashRegisterConnection"]["Address"].GetString()}:{Config.Root["CashRegisterConnection"]["Port"].GetInt()}/Sco/v1");

            // Handed to the adapter unchanged; this class itself makes each request only once.
            var maxConnectionTries = Config.Root["CashRegisterConnection"]["ConnectionTries"].GetInt();

            restClient = new RestClientAdapter(url, maxConnectionTries);
            // The default strategy is built on this class's own log4net logger.
            defaultLoggingStrategy = new DefaultLoggingStrategy(logger);
        }

        public LoginResult Login(LoginRequest loginRequest)
        {
            // The GUID is written into the caller's object before sending. The caller can
            // therefore read it afterwards, and repeated calls with the same object each carry a
            // new value.
            loginRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("login", Method.POST);
            request.AddJsonBody(loginRequest);

            // LoginResult goes back as deserialized, with no Converters step; the Response
            // constraint on Execute shows it is itself a Response type.
            return Execute<LoginResult>(request);
        }

        public OpenTransactionResult OpenTransaction(OpenTransactionRequest openTransactionRequest)
        {
            openTransactionRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("openTransaction", Method.POST);
            request.AddJsonBody(openTransactionRequest);

            // The wire type OpenTransactionResponse is mapped by Converters to the engine's
            // OpenTransactionResult.
            return Converters.Convert(Execute<OpenTransactionResponse>(request));
        }

        public GetItemResult GetItemDetails(string itemCode)
        {
            // A look-up with no MessageGuid. For a GET, RestSharp sends the parameter in the query
            // string, so code 123 is requested as getItemDetails?ItemCode=123.
            var request = new RestRequest("getItemDetails", Method.GET);
            request.AddParameter("ItemCode", itemCode);

            return Converters.Convert(Execute<GetItemResponse>(request));
        }

        public AddItemResult AddItem(AddItemRequest addItemRequest)
        {
            addItemRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("addItem", Method.POST);
            request.AddJsonBody(addItemRequest);

            return Converters.Convert(Execute<AddItemResponse>(request));
        }

        /// <summary>
        /// Loyalty cards, like boarding passes and documents further down, come back in the same
        /// AddItemResponse shape as items and convert to the same AddItemResult.
        /// </summary>
        public AddItemResult AddLoyaltyCard(AddLoyaltyCardRequest addLoyaltyCardRequest)
        {
            addLoyaltyCardRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("addLoyaltyCard", Method.POST);
            request.AddJsonBody(addLoyaltyCardRequest);

            return Converters.Convert(Execute<AddItemResponse>(request));
        }

        /// <summary>
        /// Returns the server's boolean for whether a receipt is open. Unlike the other calls, it
        /// builds a fresh RestClient on the same base URL each time, so neither the adapter's try
        /// count nor its logging strategy applies here.
        /// </summary>
        public bool IsCurrentReceiptStarted()
        {
            var request = new RestRequest("isCurrentReceiptStarted", Method.GET);

            var client = new RestClient(url);

            // Clearing the handlers and registering the JSON deserializer means application/json
            // is the only content type with a deserializer on this client.
            client.ClearHandlers();
            // Int32.MaxValue milliseconds is 2,147,483,647 ms, about 24.8 days, so in practice the
            // call waits until the server answers or the connection fails.
            client.Timeout = Int32.MaxValue;
            client.AddHandler("application/json", new JsonDeserializer());

            var response = client.Execute<bool>(request);

            // IsSuccessful needs a completed transport and a 2xx status. Anything else, such as a
            // refused connection or a 500 reply, is logged and raised as InvalidOperationException
            // with RestSharp's ErrorException as the inner exception.
            if (!response.IsSuccessful)
            {
                logger.Error($"isCurrentReceiptStarted request failed: {response.ResponseStatus} {response.StatusCode} {response.ErrorMessage}");
                throw new InvalidOperationException($"isCurrentReceiptStarted request failed: {response.ResponseStatus} {response.StatusCode}", response.ErrorException);
            }

            return response.Data;
        }

        public VoidTransactionResult VoidTransaction(VoidTransactionRequest voidTransaction)
        {
            voidTransaction.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("voidTransaction", Method.POST);
            request.AddJsonBody(voidTransaction);

            return Execute<VoidTransactionResult>(request);
        }

        public CashDepositResult ExecuteCashDeposit(CashDepositRequest cashDeposit)
        {
            cashDeposit.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("execute/cash-deposit", Method.POST);
            request.AddJsonBody(cashDeposit);

            return Execute<CashDepositResult>(request);
        }

        public CashWithdrawalResult ExecuteCashWithdrawal(CashWithdrawalRequest cashWithdrawal)
        {
            cashWithdrawal.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("execute/cash-withdrawal", Method.POST);
            request.AddJsonBody(cashWithdrawal);

            return Execute<CashWithdrawalResult>(request);
        }

        public AddTenderResult AddTender(PaymentRequest paymentRequest)
        {
            paymentRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("addTender", Method.POST);
            request.AddJsonBody(paymentRequest);

            return Converters.Convert(Execute<AddTenderResponse>(request));
        }

        public CashRegisterInfo GetCashRegisterInfo()
        {
            var request = new RestRequest("getInfo", Method.GET);
            // getInfo carries no MessageGuid and is sent with its own NullLoggingStrategy in place
            // of the default strategy.
            return Converters.Convert(Execute<CashRegisterInfoResponse>(request, new NullLoggingStrategy()));
        }

        public VoidEntryResult VoidEntry(VoidEntryRequest voidEntryRequest)
        {
            voidEntryRequest.MessageGuid = Guid.NewGuid().ToString();

            // VoidEntry goes through the Post helper, which builds the same POST-with-JSON-body
            // request that the other methods build inline.
            return Converters.Convert(Post<VoidEntryResponse, VoidEntryRequest>("voidEntry", voidEntryRequest));
        }

        /// <summary>
        /// Only VoidEntry calls this helper. The Response constraint applies to TResponse alone;
        /// TRequest is whatever object is to be serialized as the body.
        /// </summary>
        private TResponse Post<TResponse, TRequest>(string path, TRequest parameter) where TResponse : Response, new()
        {
            var request = new RestRequest(path, Method.POST);
            request.AddJsonBody(parameter);

            return Execute<TResponse>(request);
        }

        public SpecialFunctionResult RunSpecialOperation(string specialOperationName)
        {
            // The operation name becomes the last path segment, so name X is posted to
            // specialOperation/X. The POST has no body and no MessageGuid.
            var request = new RestRequest("specialOperation/" + specialOperationName, Method.POST);

            return Converters.Convert(Execute<SpecialFunctionResponse>(request));
        }

        public LogoutResult LogOut(LogoutRequest logoutRequest)
        {
            logoutRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("logout", Method.POST);

            request.AddJsonBody(logoutRequest);

            return Execute<LogoutResult>(request);
        }

        public PriceChangeResult ChangePrice(PriceChangeInfo priceChangeInfo)
        {
            priceChangeInfo.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("changePrice", Method.POST);

            request.AddJsonBody(priceChangeInfo);

            return Converters.Convert(Execute<PriceChangeResponse>(request));
        }

        /// <summary>
        /// User and rights checks send the caller's object without setting a MessageGuid, and both
        /// pass NullLoggingStrategy instead of the default strategy.
        /// </summary>
        public VerifyUserResponse VerifyUser(VerifyUserRequest verifyUserRequest)
        {
            var request = new RestRequest("verifyUser", Method.POST);
            request.AddJsonBody(verifyUserRequest);

            return Execute<VerifyUserResponse>(request, new NullLoggingStrategy());
        }

        public VerifyPermissionResult VerifyUserRights(VerifyPermissionsRequest verifyPermissionsRequest)
        {
            var request = new RestRequest("verifyAccessRights", Method.POST);

            request.AddJsonBody(verifyPermissionsRequest);

            return Execute<VerifyPermissionResult>(request, new NullLoggingStrategy());
        }

        public GetNfcCardDataResult GetNfcCardData(GetNfcCardDataRequest getNfcCardDataRequest)
        {
            getNfcCardDataRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("getNfcCardData", Method.POST);

            request.AddJsonBody(getNfcCardDataRequest);

            return Execute<GetNfcCardDataResult>(request);
        }

        public GetGiftCardDataResult GetGiftCardData(GetGiftCardDataRequest getGiftCardDataRequest)
        {
            getGiftCardDataRequest.MessageGuid = Guid.NewGuid().ToString();
            
            var request = new RestRequest("getGiftCardData", Method.POST);

            request.AddJsonBody(getGiftCardDataRequest);

            return Execute<GetGiftCardDataResult>(request);
        }

        public AddPaymentOrderResult AddPaymentOrderByToken(GetPaymentOrderByTokenRequest getPaymentOrderByTokenRequest)
        {
            getPaymentOrderByTokenRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("addPaymentOrderByToken", Method.POST);

            request.AddJsonBody(getPaymentOrderByTokenRequest);

            return Converters.Convert(Execute<AddPaymentOrderResponse>(request));
        }

        public AddItemResult AddBoardingPass(AddBoardingPassRequest addBoardingPassRequest)
        {
            addBoardingPassRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("addBoardingPass", Method.POST);

            request.AddJsonBody(addBoardingPassRequest);

            return Converters.Convert(Execute<AddItemResponse>(request));
        }

        public BeginEnteringPaymentResult BeginEnteringPayment(BeginEnteringPaymentRequest beginEnteringPaymentRequest)
        {
            beginEnteringPaymentRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("beginEnteringPayment", Method.POST);

            request.AddJsonBody(beginEnteringPaymentRequest);

            return Converters.Convert(Execute<BeginEnteringPaymentResponse>(request));
        }

        public EndEnteringPaymentResult EndEnteringPayment(EndEnteringPaymentRequest endEnteringPaymentRequest)
        {
            endEnteringPaymentRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("endEnteringPayment", Method.POST);

            request.AddJsonBody(endEnteringPaymentRequest);

            return Converters.Convert(Execute<EndEnteringPaymentResponse>(request));
        }
        
        public GetGiftCardDetailsResponse GetGiftCardDetails(GetGiftCardDetailsRequest getGiftCardDetailsRequest)
        {
            getGiftCardDetailsRequest.MessageGuid = Guid.NewGuid().ToString();
            
            var request = new RestRequest("getGiftCardDetails", Method.POST);

            request.AddJsonBody(getGiftCardDetailsRequest);

            return Execute<GetGiftCardDetailsResponse>(request);
        }

        public AddItemResult AddDocument(AddDocumentRequest addDocumentRequest)
        {
            addDocumentRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("addDocument", Method.POST);

            request.AddJsonBody(addDocumentRequest);

            return Converters.Convert(Execute<AddItemResponse>(request));
        }

        /// <summary>
        /// Builds its own request object instead of taking one from the caller. The ShutdownResult
        /// is discarded, so the caller gets no reply data.
        /// </summary>
        public void RequestShutdown()
        {
            var shutdown = new ShutdownRequest
            {
                MessageGuid = Guid.NewGuid().ToString()
            };
            
            var request = new RestRequest("requestShutdown", Method.POST);

            request.AddJsonBody(shutdown);

            Execute<ShutdownResult>(request);
        }

        /// <summary>
        /// Same pattern as RequestShutdown: a self-built request whose CancelCardOperationResponse
        /// is discarded.
        /// </summary>
        public void CancelCardOperation()
        {
            var cancelCardOperationRequest = new CancelCardOperationRequest
            {
                MessageGuid = Guid.NewGuid().ToString()
            };

            var request = new RestRequest("cancelCardOperation", Method.POST);

            request.AddJsonBody(cancelCardOperationRequest);

            Execute<CancelCardOperationResponse>(request);
        }

        /// <summary>
        /// The five receipt transformations post to different resources but all read the reply as
        /// ReceiptTransformationResponse; only the Converters method chosen decides the result
        /// type.
        /// </summary>
        public TransformToInvoiceResult TransformToInvoice(TransformToInvoiceRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("transformToInvoice", Method.POST);
            request.AddJsonBody(transformRequest);

            return Converters.ConvertTransformToInvoice(Execute<ReceiptTransformationResponse>(request));
        }

        public TransformToFullInvoiceResult TransformToFullInvoice(TransformToFullInvoiceRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("transformToFullInvoice", Method.POST);
            request.AddJsonBody(transformRequest);

            return Converters.ConvertTransformToFullInvoice(Execute<ReceiptTransformationResponse>(request));
        }

        public TransformToSimplifiedInvoiceResult TransformToSimplifiedInvoice(TransformToSimplifiedInvoiceRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("transformToSimplifiedInvoice", Method.POST);
            request.AddJsonBody(transformRequest);

            return Converters.ConvertTransformToSimplifiedInvoice(Execute<ReceiptTransformationResponse>(request));
        }

        public TransformToStandardReceiptWithNipResult TransformToStandardReceiptWithNip(TransformToStandardReceiptWithNipRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("transformToStandardReceiptWithNip", Method.POST);
            request.AddJsonBody(transformRequest);

            return Converters.ConvertTransformToStandardReceiptWithNip(Execute<ReceiptTransformationResponse>(request));
        }

        public TransformToStandardReceiptResult TransformToStandardReceipt(TransformToStandardReceiptRequest transformRequest)
        {
            transformRequest.MessageGuid = Guid.NewGuid().ToString();

            var request = new RestRequest("transformToStandardReceipt", Method.POST);
            request.AddJsonBody(transformRequest);

            return Converters.ConvertTransformToStandardReceipt(Execute<ReceiptTransformationResponse>(request));
        }

        /// <summary>
        /// The path taken by almost every public method, using the strategy built in the
        /// constructor.
        /// </summary>
        private T Execute<T>(RestRequest request) where T : Response, new()
        {
            return restClient.Execute<T>(request, defaultLoggingStrategy);
        }

        /// <summary>
        /// For calls that must log differently; in this class that means NullLoggingStrategy for
        /// getInfo, verifyUser and verifyAccessRights.
        /// </summary>
        private T Execute<T>(RestRequest request, ILoggingStrategy loggingStrategy) where T : Response, new()
        {
            return restClient.Execute<T>(request, loggingStrategy);
        }
    }
}
