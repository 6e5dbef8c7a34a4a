/*
 * Opens modal screens through the navigation conductor and returns what they produce as tasks.
 * ShowInputDialog is the hub: it picks a registered factory by screen id, creates the screen and
 * waits on its TaskCompletionSource. The message, confirmation and status helpers all build a
 * MessageConfiguration and pass it through the "Message" screen. When a configuration carries
 * verification details, the dialog first waits on an "AwaitingForAttendant" screen until
 * ShowAttendantPanel logs an attendant in and pushes the session through a subject. The
 * access-right queue, that subject and the current login cancellation source are the state shared
 * by these paths, and CloseAll cancels the login.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Core.Configuration;
using Core.Configuration.SafeAccess;
using log4net;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Services.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Engine.ViewModels.Interfaces;
using SelfCheckout.Engine.ViewModels.Tools;
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Services
{
    internal class ModalDialogService : IModalDialogService
    {
        /// <summary>
        /// Set only while ShowAttendantPanel awaits a login and reset to null afterwards, so
        /// CloseAll uses ?. and cancels only a login that is in progress.
        /// </summary>
        private CancellationTokenSource attendantVerificationCancellationTokenSource;
        /// <summary>
        /// Access rights requested by dialogs waiting for an attendant, in arrival order; the head
        /// is the right asked for at the next attendant login.
        /// </summary>
        private readonly Queue<string> accessRightVerificationQueue = new Queue<string>();
        /// <summary>
        /// Hands a successful attendant session to every waiting dialog; when nothing is
        /// subscribed, ShowAttendantPanel opens the attendant panel instead.
        /// </summary>
        private readonly Subject<IAttendantSession> attendantSessionBroadcaster = new Subject<IAttendantSession>();
        private readonly IAttendantCredentialsProviderFactory defaultAttendantCredentialsProviderFactory;
        private readonly AttendantAuthenticator attendantAuthenticator;
        private readonly INavigationService navigationService;
        private readonly Func<BlankViewModel> blankViewModelFactory;
        private readonly Func<IAttendantSession, AttendantPanelViewModel> attendantPanelViewModelFactory;
        private readonly Func<FarewellViewModel> farewellViewModelFactory;
        private readonly Dictionary<string, IInputScreenFactory> inputScreenFactories = new Dictionary<string, IInputScreenFactory>();
        private readonly ILog logger = LogManager.GetLogger(typeof(ModalDialogService));

        public ModalDialogService(IAttendantVerificationService attendantVerificationService,
            INavigationService navigationService,
            Func<BlankViewModel> blankViewModelFactory,
            Func<IAttendantSession, AttendantPanelViewModel> attendantPanelViewModelFactory,
            Func<FarewellViewModel> farewellViewModelFactory,
            IEnumerable<IInputScreenFactory> inputScreenFactories)
        {
            this.navigationService = navigationService;
            this.blankViewModelFactory = blankViewModelFactory;
            this.attendantPanelViewModelFactory = attendantPanelViewModelFactory;
            this.farewellViewModelFactory = farewellViewModelFactory;
            attendantAuthenticator = new AttendantAuthenticator(attendantVerificationService);
            // Used whenever ShowAttendantPanel is called with a null factory; it is given this
            // service.
            defaultAttendantCredentialsProviderFactory = new LoginPasswordAuthViewModelProviderFactory(this);
            // Dictionary.Add throws ArgumentException when two factories share a ScreenId, so the
            // constructor fails on duplicates.
            inputScreenFactories.ToList().ForEach(f => this.inputScreenFactories.Add(f.ScreenId, f));
        }

        public IDisposable OpenBlankScreen()
        {
            var vm = blankViewModelFactory();
            OpenOnUIThread(vm);
            // Both opening and closing are posted to the UI thread; disposing the handle asks the
            // blank screen to close.
            return new RunOnDispose(() => CloseOnUIThread(vm));
        }

        public IDisposable OpenStatusScreen(MessageText statusMessage, CallAttendantButtonVisibility callAttendantButtonVisibility = CallAttendantButtonVisibility.Auto,
            bool hideShellMenu = false)
        {
            var cancellationTokenSource = new CancellationTokenSource();
            var builder = new MessageConfiguration.Builder()
                .WithMessage(statusMessage.LiteralText)
                .WithLocalizedMessageKey(statusMessage.TextResourceKey)
                .WithGeneratedMessage(statusMessage.GeneratedText)
                .WithOptions(BasicList.None)
                .WithCallAttendantButtonVisibility(callAttendantButtonVisibility)
                .WithCancellationToken(cancellationTokenSource.Token);
            if (hideShellMenu)
            {
                builder.WithShellMenuHidden();
            }
            // The returned task is not awaited; the screen stays until something cancels the
            // token, which is what disposing the returned handle does.
            ShowInputDialog<BasicOption?>("Message", builder.Build());
            return new CancelOnDisposeDisposable(cancellationTokenSource);
        }

        public Task ShowInformation(MessageText message, Recipient recipient) => ShowInformation(message, recipient, null);

        /// <summary>
        /// Shows an OK message and completes with the chosen option once the screen finishes;
        /// Attendant recipients first need an attendant login.
        /// </summary>
        public Task ShowInformation(MessageText message, Recipient recipient, Engine.Interfaces.ShowMessageOptions options) =>
            InternalShowMessage(message, recipient, BasicList.OK, options, CancellationToken.None);

        /// <summary>
        /// Returns right after posting the screen when the timeout is zero or negative; otherwise
        /// completes when the CloseTimer raises RunDown. With no configured value the wait is 3
        /// seconds.
        /// </summary>
        public async Task ShowFarewellDialog(CancellationToken cancellationToken)
        {
            var vm = farewellViewModelFactory();
            OpenOnUIThread(vm);

            var farewellTimeout = GetFarewellScreenTimeout();
            var timeTillExit = TimeSpan.FromSeconds(farewellTimeout);

            if (timeTillExit.TotalSeconds > 0)
            {
                var tcs = new TaskCompletionSource<bool>();
                var closeTimer = new CloseTimer();
                closeTimer.Run(vm, timeTillExit);
                // The TaskCompletionSource turns the RunDown event into something awaitable.
                closeTimer.RunDown += (s, e) => tcs.SetResult(true);
                await tcs.Task;
            }
        }

        public Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType) =>
            ConfirmMessage(message, recipient, messageType, null);

        public async Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType, Engine.Interfaces.ShowMessageOptions options)
        {
            // ConfirmType.Cancel offers only a Cancel option; every other type offers Yes and No.
            var confirmOptions = messageType == ConfirmType.Cancel ? BasicList.Cancel : BasicList.YesNo;
            var confirmResult = await InternalShowMessage(message, recipient, confirmOptions, options, CancellationToken.None);
            if (confirmResult == null)
            {
                return null;
            }
            // Yes or Ok map to Confirmed and any other option to Canceled; for example, No on a
            // Yes/No dialog gives Canceled.
            return confirmResult == BasicOption.Yes || confirmResult == BasicOption.Ok ? ConfirmResult.Confirmed : ConfirmResult.Canceled;
        }

        /// <summary>
        /// Asks the attendant to log in for the oldest queued access right, or for an empty right
        /// when no dialog waits, then gives the session to waiting dialogs or opens the attendant
        /// panel.
        /// </summary>
        public async Task ShowAttendantPanel(IAttendantCredentialsProviderFactory credentialsProviderFactory)
        {
            string accessRight = string.Empty;
            // Peek rather than Dequeue keeps the right queued when the login fails or is
            // cancelled, so the next attempt asks for it again.
            if (accessRightVerificationQueue.Any())
            {
                accessRight = accessRightVerificationQueue.Peek();
            }

            attendantVerificationCancellationTokenSource = new CancellationTokenSource();
            // A null session means the login failed or was cancelled, since
            // AuthenticateWithoutAwaiting turns any exception into null.
            var attendantSession = await attendantAuthenticator.AuthenticateWithoutAwaiting(new VerificationDetails() { AccessRight = accessRight, CanCancel = true },
                credentialsProviderFactory ?? defaultAttendantCredentialsProviderFactory, attendantVerificationCancellationTokenSource.Token);
            // Cleared right after use so CloseAll never cancels a disposed source, which would
            // throw ObjectDisposedException.
            attendantVerificationCancellationTokenSource.Dispose();
            attendantVerificationCancellationTokenSource = null;

            if (attendantSession != null)
            {
                // The guard covers the case where no dialog was waiting and the login used the
                // empty right.
                if (accessRightVerificationQueue.Any())
                {
                    accessRightVerificationQueue.Dequeue();
                }

                if (attendantSessionBroadcaster.HasObservers)
                {
                    // Subject.OnNext calls the subscribers synchronously, so each waiting dialog
                    // has its session stored and its waiting screen cancelled before this returns.
                    attendantSessionBroadcaster.OnNext(attendantSession);
                }
                else
                {
                    navigationService.NavigateTo(attendantPanelViewModelFactory(attendantSession));
                }
            }
        }

        /// <summary>
        /// Unlike ConfirmMessage, it always offers Yes and No and passes the caller's token to the
        /// screen.
        /// </summary>
        public async Task<ConfirmResult?> ShowYesNoDialog(MessageText message, Recipient recipient, Engine.Interfaces.ShowMessageOptions options, CancellationToken cancellationToken)
        {
            var confirmOptions = BasicList.YesNo;
            var confirmResult = await InternalShowMessage(message, recipient, confirmOptions, options, cancellationToken);
            if (confirmResult == null)
            {
                return null;
            }
            return confirmResult == BasicOption.Yes || confirmResult == BasicOption.Ok ? ConfirmResult.Confirmed : ConfirmResult.Canceled;
        }

        /// <summary>
        /// Throws ArgumentException for an unknown id, or when the created screen is not an
        /// IInputScreen&lt;T&gt;. For example, "Message" with T = BasicOption? needs a screen
        /// implementing IInputScreen&lt;BasicOption?&gt;.
        /// </summary>
        public async Task<T> ShowInputDialog<T>(string dialogTypeId, DialogConfiguration dialogConfiguration)
        {
            IInputScreenFactory factory;
            if(!inputScreenFactories.TryGetValue(dialogTypeId, out factory))
            {
                throw new ArgumentException("Screen identified by " + dialogTypeId + " has to be registered first");
            }

            IAttendantSession attendantSession = null;
            if (dialogConfiguration.VerificationDetails != null)
            {
                logger.Debug(  $"Screen identified by {dialogTypeId} requires attendant session first");
                // Can throw OperationCanceledException when the dialog's token is cancelled before
                // an attendant logs in.
                attendantSession = await WaitForAttendantSession(dialogConfiguration.VerificationDetails, dialogConfiguration.CancellationToken);
            }

            var screen = factory.Create(dialogConfiguration, attendantSession);
            // This check runs after any attendant wait and before opening, so a mismatched screen
            // is never shown.
            if(!(screen is IInputScreen<T>))
            {
                throw new ArgumentException("Screen identified by " + dialogTypeId + " has to be of IInputScreen<T> type");
            }

            OpenOnUIThread(screen);
            logger.Debug($"Opened InputScreen: {screen.DisplayName}");
            // Completes only when the screen's own code sets its TaskCompletionSource.
            var result = await WaitForInputOrCancel((IInputScreen<T>) screen);
            logger.Debug($"Closed InputScreen {screen.DisplayName} with result: {result}");
            return result;
        }

        public void CloseAll()
        {
            // A login in progress is cancelled before the screens are deactivated and closed.
            attendantVerificationCancellationTokenSource?.Cancel();
            navigationService.Clear();
        }

        public void OpenAwaitingCustomerScreen()
        {
            navigationService.NavigateTo("AwaitingCustomer");
        }

        public void OpenIdleScreen()
        {
            navigationService.NavigateTo("Idle");
        }

        public void OpenReceiptScreen()
        {
            navigationService.NavigateTo("Receipt");
        }

        /// <summary>
        /// Each round queues the access right, subscribes to the session subject and shows the
        /// waiting screen with its own token. An arriving session stores itself and cancels that
        /// token. A round that ends without a session removes the right and shows the screen again,
        /// unless the dialog token was cancelled.
        /// </summary>
        private async Task<IAttendantSession> WaitForAttendantSession(VerificationDetails verificationDetails, CancellationToken dialogCancellationToken)
        {
            IAttendantSession attendantSession = null;
            while (attendantSession == null)
            {
                dialogCancellationToken.ThrowIfCancellationRequested();
                // Queued before the waiting screen opens, so a login started from it asks for this
                // right.
                accessRightVerificationQueue.Enqueue(verificationDetails.AccessRight);
                using (var awaitCanceller = new CancellationTokenSource())
                {
                    var subscription = attendantSessionBroadcaster.Subscribe(s =>
                    {
                        attendantSession = s;
                        awaitCanceller.Cancel();
                    });
                    try
                    {
                        // Links the dialog token to the waiting screen's token, so cancelling the
                        // outer dialog also ends the wait.
                        using (dialogCancellationToken.Register(() => awaitCanceller.Cancel()))
                        {
                            // Whatever the waiting screen returns is ignored; only the stored
                            // session ends the loop.
                            await ShowInputDialog<bool>("AwaitingForAttendant", new AwaitingForAttendantConfiguration.Builder()
                                .WithCancellationToken(awaitCanceller.Token)
                                .WithBackOnly()
                                .WithAdditionalMessage(verificationDetails.AdditionalMessage)
                                .Build());
                        }
                    }
                    finally
                    {
                        subscription.Dispose();
                        // On success the right stays queued because ShowAttendantPanel already
                        // dequeued it; otherwise it is removed here so no login asks for it.
                        if (attendantSession == null)
                        {
                            RemoveQueuedAccessRight(verificationDetails.AccessRight);
                        }
                    }
                }
                // A round without a session ends with OperationCanceledException when the dialog
                // was cancelled; otherwise the waiting screen opens again.
                dialogCancellationToken.ThrowIfCancellationRequested();
            }

            return attendantSession;
        }

        /// <summary>
        /// Removes only the first match and keeps the order of the rest; for example, [A, B, A]
        /// minus A gives [B, A].
        /// </summary>
        private void RemoveQueuedAccessRight(string accessRight)
        {
            var remaining = accessRightVerificationQueue.ToList();
            remaining.Remove(accessRight);
            accessRightVerificationQueue.Clear();
            remaining.ForEach(accessRightVerificationQueue.Enqueue);
        }

        private async Task<T> WaitForInputOrCancel<T>(IInputScreen<T> inputScreen)
        {
            return await (inputScreen.TaskCompletionSource.Task);
        }

        /// <summary>
        /// Builds the message configuration; for an attendant recipient it adds a verification the
        /// attendant cannot cancel, using the options' access right and message, which are null
        /// when options is null.
        /// </summary>
        private async Task<BasicOption?> InternalShowMessage(MessageText message, Recipient recipient, BasicList confirmOptions, Engine.Interfaces.ShowMessageOptions options, CancellationToken cancellationToken)
        {
            var builder = new MessageConfiguration.Builder()
                .WithCancellationToken(cancellationToken)
                .WithMessage(message.LiteralText)
                .WithLocalizedMessageKey(message.TextResourceKey)
                .WithGeneratedMessage(message.GeneratedText)
                .WithOptions(confirmOptions);

            if (options != null)
            {
                builder.WithShowMessageOptions(options);
            }

            if (recipient == Recipient.Attendant)
            {
                builder.WithAttendantVerification(new VerificationDetails()
                {
                    CanCancel = false, AccessRight = options?.AccessRightId,
                    AdditionalMessage = options?.AdditionalMessage
                });
            }

            var task = ShowInputDialog<BasicOption?>("Message", builder.Build());
            return await task;
        }

        /// <summary>
        /// BeginOnUIThread only posts the work, so the screen may not be active yet when this
        /// returns.
        /// </summary>
        private void OpenOnUIThread(IScreen vm) =>
            Execute.BeginOnUIThread(() => navigationService.NavigateTo(vm));

        private void CloseOnUIThread(IScreen vm) =>
            Execute.BeginOnUIThread(() => vm.TryClose());
        /// <summary>
        /// Timeout in seconds from the FarewellScreenTimeout setting, falling back to 3.
        /// </summary>
        private static int GetFarewellScreenTimeout() =>
            Config.Root.GetIntOrDefault(n => n["FarewellScreenTimeout"], 3);

        private class AttendantAuthenticator
        {
            private readonly IAttendantVerificationService attendantVerificationService;

            public AttendantAuthenticator(IAttendantVerificationService attendantVerificationService)
            {
                this.attendantVerificationService = attendantVerificationService;
            }

            /// <summary>
            /// Any exception from Verify, cancellation included, is caught and yields null, which
            /// callers treat as no session.
            /// </summary>
            public async Task<IAttendantSession> AuthenticateWithoutAwaiting(VerificationDetails verificationDetails, IAttendantCredentialsProviderFactory credentialsProviderFactory
                , CancellationToken cancellationToken)
            {
                IAttendantSession attendantSession = null;
                var task = attendantVerificationService.Verify(verificationDetails, credentialsProviderFactory, cancellationToken);
                try
                {
                    attendantSession = await task;
                }
                catch (Exception)
                {
                }

                return attendantSession;
            }
        }

        private class CancelOnDisposeDisposable : IDisposable
        {
            private readonly CancellationTokenSource tokenSource ;

            public CancelOnDisposeDisposable(CancellationTokenSource tokenSource) => this.tokenSource = tokenSource;

            /// <summary>
            /// Only cancels the source and does not dispose it; cancelling it again has no further
            /// effect.
            /// </summary>
            public void Dispose() => tokenSource.Cancel();
        }
    }
}
