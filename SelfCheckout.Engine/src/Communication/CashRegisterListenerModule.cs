/*
 * Exposes the HTTP endpoints a cash register calls to drive the self-checkout screen: showing
 * messages, asking for data, editing customer data, cancelling, status and banner text, plus
 * heartbeat and restart. Each POST route binds the request body and asks the shared
 * ISendAnswersFacade whether that MessageGuid was already handled. If it was, the route replays
 * the stored answer without touching the UI. Otherwise it calls IInteractionService or publishes
 * an event, saves the outcome under the guid, then answers. The facade is the only state shared
 * between requests, so the check must come before the UI call and the save must come after it.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using Caliburn.Micro;
using log4net;
using Nancy;
using Nancy.ModelBinding;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Communication.Interfaces;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;

namespace SelfCheckout.Engine.Communication
{
    public class CashRegisterListenerModule : NancyModule
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(CashRegisterListenerModule));

        /// <summary>
        /// All routes are registered here when the module is constructed; the route lambdas capture
        /// the injected services and use them on every request.
        /// </summary>
        public CashRegisterListenerModule(IInteractionService interactionService, IEventAggregator eventAggregator, IErrorHandlerAggregate errorHandlerAggregate,
            ISendAnswersFacade sendAnswersFacade)
        {
            // The async flag makes Nancy await the handler, so the request stays open while the
            // customer answers; the reply is the nullable BasicOption in the JSON field res.
            Post["message", true] = async (_, ct) =>
                                   {
                                       var msg = this.Bind<PosMessage>();
                                       logger.DebugFormat("Received message {1} '{0}'", msg.Message, msg.ScoMessage);
                                       BasicOption? res;
                                       // A repeated guid returns the stored option, which may
                                       // itself be null, so the register gets the same answer as
                                       // the first time instead of the message being shown twice.
                                       if (sendAnswersFacade.CheckInfMessageWasSend(msg, out res))
                                       {
                                           return Response.AsJson(new {res}, HttpStatusCode.OK);
                                       }
                                       var answer = await interactionService.ShowMessage(msg);
                                       // Saved only after the UI returns; if ShowMessage throws,
                                       // nothing is stored and a retry with the same guid is shown
                                       // again.
                                       sendAnswersFacade.SaveResult(msg, answer.BasicOption);
                                       return Response.AsJson(new {res = answer.BasicOption}, HttpStatusCode.OK);
                                   };

            Post["dataneeded", true] = async (_, ct) =>
                                       {
                                           var msg = this.Bind<DataNeeded>();
                                           logger.DebugFormat("Received dataneeded {1} '{0}'", msg.Message, msg.NeededType);
                                           Tuple<BasicOption?, string> res;
                                           if (sendAnswersFacade.CheckInfMessageWasSend(msg, out res))
                                           {
                                               // The stored tuple holds the chosen option and the
                                               // entered text, sent back as res and review.
                                               return Response.AsJson(new {res = res.Item1, review = res.Item2}, HttpStatusCode.OK);
                                           }
                                           try
                                           {
                                               var answer = await interactionService.DataNeeded(msg);
                                               sendAnswersFacade.SaveResult(msg, answer);
                                               return Response.AsJson(new {res = answer.Item1, review = answer.Item2}, HttpStatusCode.OK);
                                           }
                                           catch (OperationCanceledException)
                                           {
                                               // A cancelled input answers Cancel with an empty
                                               // review, and this path saves nothing, so a later
                                               // request with the same guid prompts again rather
                                               // than replaying Cancel.
                                               return Response.AsJson(new {res = BasicOption.Cancel, review = string.Empty}, HttpStatusCode.OK);
                                           }
                                       };

            // This route is synchronous: it blocks the request thread on ProvideCustomerData, and
            // GetAwaiter().GetResult() rethrows the task's own exception rather than an
            // AggregateException.
            Post["EditCustomer"] = _ =>
                                   {
                                       var req = this.Bind<CustomerEditRequest>();
                                       logger.InfoFormat("Customer Edit {0}", req.Customer);
                                       // Logs every AdditionalData entry as a name -> value line;
                                       // an empty collection logs nothing.
                                       req.AdditionalData.Select(r => new {Name = r.Key, r.Value}).ToList().ForEach(r => logger.InfoFormat("with rule: {0} -> {1}", r.Name, r.Value));
                                       Tuple<BasicOption?, CustomerDto> res;
                                       if (sendAnswersFacade.CheckInfMessageWasSend(req, out res))
                                       {
                                           // The null-conditional reads cover a stored null tuple,
                                           // in which case both fields serialize as null.
                                           return Response.AsJson(new {res = res?.Item1, customer = res?.Item2}, HttpStatusCode.OK);
                                       }
                                       var task = interactionService.ProvideCustomerData(req);
                                       task.GetAwaiter().GetResult();
                                       // The task has already completed here, so reading Result
                                       // does not block again.
                                       sendAnswersFacade.SaveResult(req, task.Result);
                                       return Response.AsJson(new {res = task.Result.Item1, customer = task.Result.Item2}, HttpStatusCode.OK);
                                   };

            Post["cancelInput"] = _ =>
                                  {
                                      logger.DebugFormat("Cancel input");
                                      var msg = this.Bind<CancelInput>();
                                      // Cancels carry no answer, so a repeated guid only gets an
                                      // empty body.
                                      if (sendAnswersFacade.CheckInfMessageWasSend(msg))
                                      {
                                          return string.Empty;
                                      }
                                      // Cancel-input guids are kept apart from cancel-message
                                      // guids, so each route deduplicates only its own kind.
                                      interactionService.CancelInput();
                                      sendAnswersFacade.SaveResult(msg);
                                      return string.Empty;
                                  };

            Post["cancelMessage"] = _ =>
                                    {
                                        logger.DebugFormat("Cancel message");
                                        var msg = this.Bind<CancelMessage>();
                                        if (sendAnswersFacade.CheckInfMessageWasSend(msg))
                                        {
                                            return string.Empty;
                                        }
                                        interactionService.CancelMessage();
                                        sendAnswersFacade.SaveResult(msg);
                                        return string.Empty;
                                    };

            Post["showStatusMessage"] = _ =>
                                        {
                                            // Status messages bind as PosMessage and share the
                                            // facade's PosMessage store with the message route, so
                                            // a guid already saved by either route is replayed
                                            // here as JSON.
                                            var msg = this.Bind<PosMessage>();
                                            logger.DebugFormat("Show status '{0}'", msg.Message);
                                            BasicOption? dummy;
                                            if (sendAnswersFacade.CheckInfMessageWasSend(msg, out dummy))
                                            {
                                                return Response.AsJson(new {res = dummy}, HttpStatusCode.OK);
                                            }
                                            interactionService.ShowStatusMessage(msg.Message);
                                            // Stored with a null option: a first call answers with
                                            // an empty body, while a replay answers with res set
                                            // to null.
                                            sendAnswersFacade.SaveResult(msg, null);
                                            return string.Empty;
                                        };

            Post["showBannerInfo"] = _ =>
                                     {
                                         var msg = this.Bind<BannerMessage>();
                                         logger.DebugFormat("Banner info '{0}'", msg.Message);
                                         if (sendAnswersFacade.CheckInfMessageWasSend(msg))
                                         {
                                             return string.Empty;
                                         }
                                         // The banner reaches the UI through the event aggregator
                                         // rather than the interaction service;
                                         // BeginPublishOnUIThread queues the event, so the route
                                         // returns without waiting for the view.
                                         eventAggregator.BeginPublishOnUIThread(new ShowCustomerMessageRequestedEvent(msg.Message));
                                         sendAnswersFacade.SaveResult(msg);
                                         return string.Empty;
                                     };

            // The bool constraint means only a boolean segment matches. With true, the handler
            // blocks on the cancellation token's wait handle and holds the request open until that
            // token is cancelled; with false it answers at once with an empty body.
            Get["heartbeat/{neverReplay:bool}", true] = async (parameters, token) =>
                                                        {
                                                            if (parameters.neverReplay)
                                                            {
                                                                token.WaitHandle.WaitOne();
                                                            }
                                                            return string.Empty;
                                                        };


            Get["restart"] = _ =>
			{
				// The helper receives this process id and the quoted entry-assembly path, and the
				// quotes keep a path with spaces as one argument; the relative tools path resolves
				// against the current working directory.
				var pid = Process.GetCurrentProcess().Id;
				var path = Assembly.GetEntryAssembly().Location;
				var args = $"{pid} \"{path}\"";

				Process.Start("tools\\restartByPid.exe", args);

				// Shutdown is queued on the UI thread rather than awaited, so the handler returns
				// without waiting for it.
				Caliburn.Micro.Execute.BeginOnUIThread(() => { ShutdownHelper.ShutdownApplication(); });
				return string.Empty;
			};

            // A fresh ErrorPipeline replaces whatever the module already had, so the item added
            // below is its only entry.
            OnError = new ErrorPipeline();

            OnError.AddItemToStartOfPipeline((context, exception) =>
                                             {
                                                 // Every unhandled route exception is passed to the
                                                 // error handler aggregate; returning null means this
                                                 // item supplies no response of its own.
                                                 errorHandlerAggregate.Handle(exception);
                                                 return null;
                                             });
        }

    }
}
