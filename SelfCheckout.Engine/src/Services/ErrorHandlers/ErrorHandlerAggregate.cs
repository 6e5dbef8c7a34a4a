/*
 * Turns exceptions from cash-register work into dialogs, custom screens or an application
 * shutdown. The Exception overload sorts errors: a web exception caused by a socket failure starts
 * two questions to the customer that can end in shutdown, a ResponseException is passed to the
 * other overload, and anything else is shown to the attendant as its message. The
 * ResponseException overload derives message text, access right and recipient from the response's
 * ErrorType. It then calls a handler registered for that type or shows an information dialog, in
 * both cases queued to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Caliburn.Micro;
using log4net;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Responses;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Services.ErrorHandlers
{
    public class ErrorHandlerAggregate : IErrorHandlerAggregate
    {
        private static readonly ILog Logger =
            LogManager.GetLogger(typeof (ErrorHandlerAggregate));


        private readonly FlowConfiguration configuration;
        private readonly IModalDialogService dialogService;
        /// <summary>
        /// Per-ErrorType overrides filled by RegisterCustomResponseExceptionScreen; an entry here
        /// replaces the default information dialog for that type.
        /// </summary>
        private readonly Dictionary<ErrorType, IResponseExceptionHandler> customResponseExceptionHandlers =
            new Dictionary<ErrorType, IResponseExceptionHandler>();

        public ErrorHandlerAggregate(FlowConfiguration configuration, IModalDialogService dialogService)
        {
            this.configuration = configuration;
            this.dialogService = dialogService;
        }


        public void Handle(ResponseException ex)
        {
            Logger.Error("Exception " + ex.Message);

            var response = ex.Response;

            // A missing response, SUCCESS and OUT_OF_PAPER are only logged and show nothing to
            // anyone.
            if (response == null || response.ErrorType == ErrorType.SUCCESS ||
                response.ErrorType == ErrorType.OUT_OF_PAPER)
            {
                return;
            }

            string additionalMessage;
            MessageText messageText;
            SetMessage(ex, out messageText, out additionalMessage);

            var messageOptions = new ShowMessageOptions()
                                 {
                                     AccessRightId     = GetAccessRight(response),
                                     AdditionalMessage = additionalMessage
                                 };
            var recipient = GetRecipient(response);

            // Both branches queue work with OnUIThreadAsync without awaiting it, so Handle returns
            // before the custom handler or the dialog runs.
            if (customResponseExceptionHandlers.ContainsKey(response.ErrorType))
            {
                Execute.OnUIThreadAsync(() =>
                                        {
                                            customResponseExceptionHandlers[response.ErrorType].Handle(ex, recipient);
                                            return;
                                        });
            }
            else
            {
                Execute.OnUIThreadAsync(() => dialogService.ShowInformation(messageText, recipient, messageOptions));     
            }
        }

        /// <summary>
        /// async void, so callers cannot await it: control returns to them at the first await, and
        /// exceptions raised after that point do not propagate back to the caller.
        /// </summary>
        public async void Handle(Exception ex)
        {
            Logger.Error("Exception ", ex);

            if (IsConnectionError(ex))
            {
                Logger.Error("Handling connection error");
                var q1Answer = await dialogService.ConfirmMessage(
                    MessageText.Resource("ScoMessage.ConnectionErrorQuestion1"),
                    Recipient.Customer,
                    ConfirmType.YesNoCancel);
                Logger.Error("ScoMessage.ConnectionErrorQuestion1: [" + (q1Answer != null ? string.Format("{0}", q1Answer.Value) : "NULL" ) + "]");
                // Yes ends handling here; No, Cancel or a null answer moves on to the second
                // question.
                if (q1Answer == ConfirmResult.Yes)
                {                             
                    return;
                }

                var q2Answer = await dialogService.ConfirmMessage(
                    MessageText.Resource("ScoMessage.ConnectionErrorQuestion2"), Recipient.Customer,
                    ConfirmType.YesNoCancel);
                Logger.Error("ScoMessage.ConnectionErrorQuestion2: [" + (q2Answer != null ? string.Format("{0}", q2Answer.Value) : "NULL") + "]");
                // Same rule for the second question: anything but Yes leads to shutdown.
                if (q2Answer == ConfirmResult.Yes)
                {
                    return;
                }

                // Reached only when neither question was answered Yes; the shutdown is posted to
                // the UI thread instead of running inline.
                Execute.BeginOnUIThread(() =>
                {
                    Logger.Error("Shutting Sco Down");
                    ShutdownHelper.ShutdownApplication();
                });

            }
            else
            {  
                if (ex is ResponseException)
                {
                    Logger.Info(ex.ToString(), ex);
                    Handle((ResponseException) ex);
                }
                else
                {
                    Logger.Error("Showing error to attendant " + ex.Message);
                    
                    await dialogService.ShowInformation(MessageText.Literal(ex.Message), Recipient.Attendant);
                }
            }
        }

        public void RegisterCustomResponseExceptionScreen(ErrorType errorType, IResponseExceptionHandler handler)
        {
            // Dictionary.Add throws ArgumentException when a handler already exists for the same
            // ErrorType, so each type can be registered only once.
            customResponseExceptionHandlers.Add(errorType, handler);
        }

        private static string GetAccessRight(Response response)
        {
            // Only UNKNOWN_PLU asks for an access right, the one for confirming an unknown PLU;
            // every other type gets an empty id.
            return response != null && response.ErrorType == ErrorType.UNKNOWN_PLU
                ? ViewModels.AttendantCommands.AccessRightIds.ScoConfirmUnknownPluRight
                : string.Empty;
        }

        private static void SetMessage(ResponseException responseException, out MessageText messageText, out string additionalMessage)
        {
            var response = responseException.Response;
            if (response == null)
            {
                 messageText = MessageText.Literal(responseException.Message);
                 additionalMessage = null;    
            }
            else
            {
                // For example, ErrorType UNKNOWN_PLU yields the resource key
                // "ErrorType.UNKNOWN_PLU", paired with the response's ErrorMessage as the literal
                // part, and additionalMessage then takes that MessageText's TextResourceKey.
                messageText = MessageText.ResourceAndLiteral("ErrorType." + response.ErrorType, response.ErrorMessage);
                additionalMessage = messageText.TextResourceKey;
            }

        }

        private Recipient GetRecipient(Response response)
        {
            // Types listed in the flow configuration's ErrorsAllowedToBeConfirmedByCustomer go to
            // the customer; any other type, or a null response, goes to the attendant.
            return response != null && configuration.ErrorsAllowedToBeConfirmedByCustomer.Contains(response.ErrorType)
                ? Recipient.Customer
                : Recipient.Attendant;
        }

        private static bool IsConnectionError(Exception exception)
        {
            var e = exception as WebException;

            // Only a WebException whose inner exception is a SocketException counts; every other
            // exception takes the non-connection path.
            return e != null && e.InnerException is SocketException;
        }
     

    }
}
