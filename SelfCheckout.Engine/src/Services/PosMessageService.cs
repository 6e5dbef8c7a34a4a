/*
 * Shows messages from the POS as dialogs and lets the newest open one be cancelled. ShowMessage
 * pushes a cancellation source onto a lock-guarded stack, and CancelMessage cancels the source on
 * top. DefaultShowMessage first publishes a BeforeShowMessageEvent so a handler can answer in
 * place of the dialog; otherwise it builds a message configuration and shows an input dialog. Any
 * cancellation ends in an empty PosResponse. The recipient switches to the customer for ScoMessage
 * values listed in configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Configuration;
using log4net;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.ViewModels;

namespace SelfCheckout.Engine.Services
{
    internal class PosMessageService
    {
        private readonly ILog logger = LogManager.GetLogger(typeof(PosMessageService));
        private readonly IModalDialogService dialogService;
        private readonly ITaskExecutor taskExecutor;
        private readonly IEventAggregator eventAggregator;
        private readonly MainViewModel mainViewModel;
        private readonly object syncRoot = new object();
        /// <summary>
        /// Holds the sources of messages still being shown, in call order, so the last entry is the
        /// newest; syncRoot guards every access.
        /// </summary>
        private readonly List<CancellationTokenSource> messageStack = new List<CancellationTokenSource>();
        private readonly List<ScoMessage> canShowToCustomer = new List<ScoMessage>();

        public PosMessageService(IModalDialogService dialogService, ITaskExecutor taskExecutor,
            IEventAggregator eventAggregator, MainViewModel mainViewModel)
        {
            this.dialogService = dialogService;
            this.taskExecutor = taskExecutor;
            this.eventAggregator = eventAggregator;
            this.mainViewModel = mainViewModel;
            // Requires Flow/ScoMessageAllowCustomerConfirm to exist. The value is split on ';'
            // with empty entries dropped, so stray semicolons add nothing. Each name is parsed
            // case-sensitively, so an unknown name makes Enum.Parse throw and construction fails.
            foreach (var scoMesssage in Config.Root["Flow"]["ScoMessageAllowCustomerConfirm"].GetString().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                canShowToCustomer.Add((ScoMessage)Enum.Parse(typeof(ScoMessage), scoMesssage));
            }
        }

        public async Task<PosResponse> ShowMessage(PosMessage posMessage)
        {
            logger.Debug(string.Format("Showing message for {0} : {1} ({2})", posMessage.Recipient, posMessage.ScoMessage, posMessage.Message));
            var cts = new CancellationTokenSource();
            lock (syncRoot)
                messageStack.Add(cts);
            try
            {
                return await ProcessMessage(posMessage, cts.Token);
            }
            catch (OperationCanceledException)
            {
                return new PosResponse();
            }
            finally
            {
                // Because removal and disposal happen under the lock, CancelMessage cannot pick
                // this source afterwards, though it may still hold one it took earlier.
                lock (syncRoot)
                {
                    messageStack.Remove(cts);
                    cts.Dispose();
                }
            }
        }

        private Task<PosResponse> ProcessMessage(PosMessage posMessage, CancellationToken cancellationToken)
        {
            return DefaultShowMessage(posMessage, cancellationToken);
        }

        private async Task<PosResponse> DefaultShowMessage(PosMessage posMessage, CancellationToken cancellationToken)
        {
            var beforeShowMessageEvent = new BeforeShowMessageEvent(posMessage);
            // The event is published through the task executor and then awaited through its
            // Awaiter, so a handler may answer asynchronously. If the handler sets Handled, its
            // Result is returned and no dialog is shown.
            await taskExecutor.ExecuteAsync(() => eventAggregator.Publish(beforeShowMessageEvent, action => action()),
                mainViewModel.TaskCount);
            await beforeShowMessageEvent.Awaiter.Task;
            if (beforeShowMessageEvent.Handled)
            {
                return new PosResponse
                       {
                           BasicOption = beforeShowMessageEvent.Result
                       };
            }

            // A cancellation that arrived while the event was pending ends here without showing
            // anything.
            if (cancellationToken.IsCancellationRequested) return new PosResponse();

            var confBuilder = new ViewModels.MessageConfiguration.Builder()
                .WithMessage(FormatDisplayMessage(posMessage.Message))
                .WithOptions(posMessage.List ?? BasicList.OK)
                .WithShowMessageOptions(new ShowMessageOptions { TimeoutMs = posMessage.Timeout });
            if (GetRecipient(posMessage) == Recipient.Attendant)
            {
                confBuilder.WithAttendantVerification();
            }
            // A null or default ScoMessage gets no localized key. Otherwise "ScoMessage.<name>" is
            // used, but only when it has a non-blank translation.
            if (posMessage.ScoMessage != null && posMessage.ScoMessage != default(ScoMessage))
            {
                var localizedMessageKey = string.Format("ScoMessage.{0}", posMessage.ScoMessage);
                if (!string.IsNullOrWhiteSpace(TranslationSource.Instance[localizedMessageKey]))
                {
                    confBuilder.WithLocalizedMessageKey(localizedMessageKey);
                }
            }
            confBuilder.WithCancellationToken(cancellationToken);

            var result = await dialogService.ShowInputDialog<BasicOption?>("Message", confBuilder.Build());
            return new PosResponse
                   {
                       BasicOption = result
                   };
        }

        // Cancels the last message. That is, in a stack of messages, it cancels the one at top.
        public void CancelMessage()
        {
            CancellationTokenSource cancellationTokenSource;
            lock (syncRoot)
            {
                var count = messageStack.Count;
                if (count < 1) return;
                cancellationTokenSource = messageStack[(count - 1)];
            }
            // The source was taken under the lock but is cancelled outside it, so ShowMessage may
            // already have disposed it; that case is ignored.
            try
            {
                cancellationTokenSource.Cancel();
            }
            catch (ObjectDisposedException) { }
        }

        private bool CanShowToCustomer(ScoMessage scoMessage)
        {
            return canShowToCustomer.Contains(scoMessage);
        }

        private Recipient GetRecipient(PosMessage posMessage)
        {
            // A null ScoMessage is checked as the enum's default value, so it goes to the customer
            // only if that value is configured.
            if (CanShowToCustomer(posMessage.ScoMessage.GetValueOrDefault()))
            {
                return Recipient.Customer;
            }
            return posMessage.Recipient;
        }

        /// <summary>
        /// Every backslash except one starting \n, \t or \s becomes '/', each \s becomes a space,
        /// and Regex.Unescape turns \n and \t into a line break and a tab. The ^c^ and ^/c^ markers
        /// are then removed. For example, A\nB\xC becomes A, a line break, then B/xC. Null or blank
        /// input is returned as is.
        /// </summary>
        private static string FormatDisplayMessage(string str)
        {
            if (!string.IsNullOrWhiteSpace(str))
            {
                return (Regex
                    .Unescape(Regex.Replace(str, "(?!(\\\\n|\\\\t|\\\\s))\\\\", "/").Replace("\\s", " ")))
                    .Replace("^c^", string.Empty)
                    .Replace("^/c^", string.Empty);
            }
            return str;
        }
    }
}
