/*
 * Shows the payment-in-progress screen. It swaps its status text when payment status events
 * arrive, and it can pause to collect a barcode, either scanned or typed by hand, for another part
 * of the engine. When the idleness detector is enabled in config, two thread-pool loops run
 * alongside the screen. One sounds a call when the status text has not changed for too long, and
 * the other makes the text blink while that idle state lasts. A receipt stream and the navigation
 * stack decide whether a voice prompt may play. The fields shared with the loops are guarded by
 * syncRoot, and Caliburn's activate and deactivate calls pause, resume or stop the loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Devices;
using SelfCheckout.Engine.ViewModels.Interfaces;
using log4net;
using Core.Configuration;
using Core.Multithreading;
using Core.Types;
using SelfCheckout.Engine.Events;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.Utils;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    public sealed class PaymentStatusViewModel : Screen, IInputScreen<bool>, IEventHandler
    {
        /// <summary>
        /// Supplies the payment request, the flag that hides payment messages, and the cancellation
        /// token that ends the screen from outside.
        /// </summary>
        private readonly PaymentStatusConfiguration configuration;
        private readonly IEventService eventService;
        private readonly ICustomerAuditoryInformation auditoryInformation;
        private readonly IModalDialogService dialogService;
        private readonly INavigationService navigationService;
        /// <summary>
        /// These three wrap handler methods of this class so the event service can deliver events
        /// of other types to it. The class itself only handles ShowPaymentStatusEvent.
        /// </summary>
        private readonly CustomizableEventHandler barcodeEnteredEventHandlerHandler;
        private readonly CustomizableEventHandler beforeShowInputEventHandler;
        private readonly CustomizableEventHandler closeInputEventHandler;
        /// <summary>
        /// Subscription to the receipt stream. It is only created when the detector is enabled, and
        /// it is disposed on close under the same condition.
        /// </summary>
        private readonly IDisposable subscriber;
        /// <summary>
        /// Number of seconds the status text may stay unchanged before idleness is reported. It is
        /// read from IdleTimeInSeconds and stays zero when the detector is off.
        /// </summary>
        private readonly int maxPaymentIdlenessTime;

        /// <summary>
        /// A new source is created for each manual-entry dialog. Cancelling it closes that dialog
        /// when a scan or a close-input event wins the race.
        /// </summary>
        private CancellationTokenSource manualInputCancellationTokenSource;
        private Task<Tuple<BasicOption?, string>> manualInputTask;
        private bool messageVisible;
        private bool idlenessDetected;
        private bool detectorEnabled;
        private Receipt receipt;
        private ICustomerAuditoryInformationPlaybackHandle playerHandle;
        private bool handlingInput;
        private string message = string.Empty;
        /// <summary>
        /// Holds the status text that was shown before an input prompt replaced it. Status events
        /// that arrive during input are also parked here, so the latest status comes back when
        /// input ends.
        /// </summary>
        private string previousMessage;
        /// <summary>
        /// Stays null until the first message change or activation. The idleness loop skips its
        /// check while this is null.
        /// </summary>
        private DateTime? lastMessageModificationTime;
        private bool stopIdlenessDetectionThread;
        private bool pauseIdlenessDetectionThread;
        /// <summary>
        /// Defaults to an empty list, so no message triggers a sound alert unless
        /// MessagesWithSoundAlert is configured.
        /// </summary>
        private readonly IList<string> messagesWithSoundAlert = new List<string>();
        /// <summary>
        /// Guards lastMessageModificationTime and the stop and pause flags, which are shared with
        /// the background loops.
        /// </summary>
        private readonly object syncRoot = new object();

        /// <summary>
        /// Recreated for every input request. The requester of the input awaits it, and it is
        /// completed once by a scan, manual entry, cancel or close-input. Later TrySetResult calls
        /// have no effect.
        /// </summary>
        private TaskCompletionSource<Tuple<BasicOption?, string>> enterBarcodeAwaiter;
        private readonly ILog logger = LogManager.GetLogger(typeof(PaymentStatusViewModel));

        public TaskCompletionSource<bool> TaskCompletionSource { get; }

        public PaymentStatusViewModel(
                [NotNull] PaymentStatusConfiguration configuration,
                IEventService eventService,
                ICustomerAuditoryInformation auditoryInformation,
                IObservable<Receipt> receiptObservable,
                IModalDialogService dialogService,
                INavigationService navigationService)
            : base()
        {
            this.eventService = eventService;
            this.auditoryInformation = auditoryInformation;
            this.dialogService = dialogService;
            this.navigationService = navigationService;
            this.configuration = configuration;

            TaskCompletionSource = new TaskCompletionSource<bool>();
            // Cancelling the external token finishes the screen's own completion source with true
            // and then closes the screen on the UI thread.
            configuration.CancellationToken.Register(() =>
            {
                TaskCompletionSource.TrySetResult(true);
                Execute.BeginOnUIThread(() => { TryClose(); });
            });

            // The initial text depends on the tender type: mobile payments get their own waiting
            // key and every other tender gets the card key.
            Message = PaymentRequest.TenderType == "mobilepayment" ? "label.awaitingForPaymentMobile" : "label.awaitingForPaymentCard";

            // The out parameter also sets detectorEnabled, and the loops start only when the
            // Enabled value parses as true. Later code tests detectorEnabled instead of reading
            // the config again.
            if (Config.Root.HasNode("PaymentIdlenessDetector") && Config.Root["PaymentIdlenessDetector"].HasNode("Enabled") &&
                bool.TryParse(Config.Root["PaymentIdlenessDetector"]["Enabled"].GetString(), out detectorEnabled) && detectorEnabled)
            {
                maxPaymentIdlenessTime = Config.Root["PaymentIdlenessDetector"]["IdleTimeInSeconds"].GetInt();
                ThreadPool.QueueUserWorkItem(state =>
                {
                    PaymentIdlenessThread();
                });
                ThreadPool.QueueUserWorkItem(state =>
                {
                    BlinkingThread();
                });
            }

            barcodeEnteredEventHandlerHandler = new CustomizableEventHandler(typeof(BarcodeEnteredEvent), HandleBarcodeEnteredEvent);
            beforeShowInputEventHandler = new CustomizableEventHandler(typeof(BeforeShowInputEvent), HandleBeforeShowInputEvent);
            closeInputEventHandler = new CustomizableEventHandler(typeof(CloseInputEvent), HandleCloseInputEvent);

            // This handler is registered in the constructor, before the others are registered in
            // OnInitialize, so it can take an input request as soon as the screen exists.
            eventService.RegisterTemporaryEventHandler(beforeShowInputEventHandler);

            if (detectorEnabled)
            {
                this.navigationService.StackChanged += NavigationServiceOnStackChanged;
                PropertyChanged += OnMessageChanged;

                // Keeps the latest receipt for CanPlayMessage. A null receipt stops any prompt
                // that is playing before the field is cleared.
                subscriber = receiptObservable.Subscribe(dto =>
                {
                    if (dto == null)
                    {
                        ClosePlayer();
                    }

                    receipt = dto;
                });

                if (Config.Root.HasNode("PaymentIdlenessDetector") && Config.Root["PaymentIdlenessDetector"].HasNode("MessagesWithSoundAlert"))
                {
                    string messages = Config.Root["PaymentIdlenessDetector"]["MessagesWithSoundAlert"].GetString();
                    if (!string.IsNullOrWhiteSpace(messages))
                    {
                        // Each configured name becomes a "label." key and is translated for a
                        // fixed culture. CanPlayMessage then compares the current Message against
                        // the resulting strings.
                        messagesWithSoundAlert = messages.Split(';').Select(x => TranslationSource.Instance.Value("label." + x, "pl-PL")).ToList();
                    }
                }
            }
        }

        public string Message
        {
            get
            {
                // When payment messages are hidden, a fixed PIN-pad instruction key is shown
                // whatever status was received.
                if (HidePaymentMessages)
                {
                    return "label.followPinPacCommand";
                }

                if (string.IsNullOrEmpty(message))
                {
                    return "label.awaitingForPaymentCard";
                }

                return message;
            }

            // Setting the same text again returns early, so it neither clears the idle state nor
            // resets the idleness timer. Any real change does both and refreshes the timestamp
            // under the lock.
            set
            {
                if (value == message)
                {
                    return;
                }

                message = value;

                logger.InfoFormat("Received message: {0}", message);
                IdlenessDetected = false;
                lock (syncRoot)
                {
                    lastMessageModificationTime = DateTime.Now;
                }

                NotifyOfPropertyChange(() => Message);
            }
        }

        public string LocalizationKey { get; set; }

        public PaymentRequest PaymentRequest => configuration.PaymentRequest;

        public bool HidePaymentMessages => configuration.HidePaymentMessages;

        /// <summary>
        /// Outside the idle state the text is always visible. While idle, visibility follows the
        /// value the blinking loop keeps toggling.
        /// </summary>
        public bool MessageVisible
        {
            get
            {
                if (!idlenessDetected)
                {
                    return true;
                }

                return messageVisible;
            }

            set
            {
                messageVisible = value;
                NotifyOfPropertyChange(() => MessageVisible);
            }
        }

        public bool IdlenessDetected
        {
            get
            {
                return idlenessDetected;
            }

            set
            {
                idlenessDetected = value;
                NotifyOfPropertyChange(() => IdlenessDetected);
            }
        }

        public Type EventType => typeof(ShowPaymentStatusEvent);

        public bool HandlingInput
        {
            get
            {
                return handlingInput;
            }

            // Turning input handling on or off also enables or disables the barcode scanners, so
            // scans reach this screen only while input is expected.
            private set
            {
                handlingInput = value;

                if (handlingInput)
                {
                    Singleton<BarcodeScannerManager>.Instance.EnableScanners();
                }
                else
                {
                    Singleton<BarcodeScannerManager>.Instance.DisableScanners();
                }

                NotifyOfPropertyChange(() => HandlingInput);
            }
        }

        /// <summary>
        /// Reads the HidePaymentMessages config node on every call. A sound prompt needs all of the
        /// following: a receipt, an active screen that is on top of the navigation stack, an
        /// available audio service, and a current message that is in the alert list.
        /// </summary>
        private bool CanPlayMessage
        {
            get
            {
                bool hidePaymentMessages = false;
                if (Config.Root.HasNode("HidePaymentMessages") && bool.TryParse(Config.Root["HidePaymentMessages"].GetString(), out bool x))
                {
                    hidePaymentMessages = x;
                }

                return receipt != null && IsActive && auditoryInformation != null && !hidePaymentMessages && messagesWithSoundAlert.Contains(Message) && ReferenceEquals(navigationService.CurrentItem, this);
            }
        }

        /// <summary>
        /// True once the current awaiter has finished in any way. It reads enterBarcodeAwaiter,
        /// which is only assigned in HandleBeforeShowInputEvent.
        /// </summary>
        public bool DataSetted
        {
            get
            {
                return enterBarcodeAwaiter.Task.IsCompleted || enterBarcodeAwaiter.Task.IsCanceled || enterBarcodeAwaiter.Task.IsFaulted;
            }
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Without the detector, the voice prompt is played once here. With the detector,
            // OnMessageChanged decides instead.
            if (!detectorEnabled)
            {
                PlayAuditoryInformation(auditoryInformation);
            }
            
            eventService.RegisterTemporaryEventHandler(this);
            eventService.RegisterTemporaryEventHandler(barcodeEnteredEventHandlerHandler);
            eventService.RegisterTemporaryEventHandler(closeInputEventHandler);
        }

        protected override void OnActivate()
        {
            base.OnActivate();

            if (HandlingInput)
            {
                Singleton<BarcodeScannerManager>.Instance.EnableScanners();
            }

            // Resuming also resets the timestamp, so time spent deactivated does not count as
            // idleness.
            lock (syncRoot)
            {
                pauseIdlenessDetectionThread = false;
                lastMessageModificationTime = DateTime.Now;
            }
        }

        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            // Closing stops both loops for good and unregisters all four handlers. Plain
            // deactivation only pauses the idleness check, and the blinking loop keeps running.
            if (close)
            {
                lock (syncRoot)
                {
                    stopIdlenessDetectionThread = true;
                }

                eventService.UnregisterTemporaryEventHandler(beforeShowInputEventHandler);
                eventService.UnregisterTemporaryEventHandler(this);
                eventService.UnregisterTemporaryEventHandler(barcodeEnteredEventHandlerHandler);
                eventService.UnregisterTemporaryEventHandler(closeInputEventHandler);
            }
            else
            {
                lock (syncRoot)
                {
                    pauseIdlenessDetectionThread = true;
                }
            }

            Singleton<BarcodeScannerManager>.Instance.DisableScanners();

            ClosePlayer();

            // The subscription only exists when the detector is enabled, so it is disposed under
            // the same condition.
            if (close)
            {
                if (detectorEnabled)
                {
                    subscriber.Dispose();
                }
                
                navigationService.StackChanged -= NavigationServiceOnStackChanged;
            }
        }

        [UsedImplicitly]
        public void CancelInput()
        {
            if (!HandlingInput)
            {
                return;
            }

            // Does nothing if input has already finished with a non-null result. Otherwise it
            // answers the requester with No and a null value. Exceptions thrown while reading the
            // task are logged instead of propagated.
            try
            {
                if ((enterBarcodeAwaiter.Task.IsCompleted || enterBarcodeAwaiter.Task.IsCanceled || enterBarcodeAwaiter.Task.IsFaulted) && enterBarcodeAwaiter.Task.Result != null)
                {
                    return;
                }

                enterBarcodeAwaiter.TrySetResult(new Tuple<BasicOption?, string>(BasicOption.No, null));
            }
            catch (Exception e)
            {
                logger.Error(e);
            }
        }

        [UsedImplicitly]
        public async void ManualEntry()
        {
            await ProvideInputScreen();
        }

        /// <summary>
        /// Shows a numeric dialog and awaits it. If the dialog throws, for example because a scan
        /// cancelled it, the method returns without touching the awaiter. A result other than Ok
        /// cancels the dialog's token and leaves input handling on, so the customer can still scan.
        /// </summary>
        private async Task ProvideInputScreen()
        {
            try
            {
                manualInputCancellationTokenSource = new CancellationTokenSource();
                var builder = new NumericInputConfiguration.Builder()
                    .WithCancellationToken(manualInputCancellationTokenSource.Token)
                    .WithMessage("label.enterGiftCardNumber");
                manualInputTask = dialogService.ShowInputDialog<Tuple<BasicOption?, string>>("NumericInput", builder.Build());
                await manualInputTask;
            }
            catch (Exception)
            {
                return;
            }

            if ((manualInputTask.Result.Item1 == null || manualInputTask.Result.Item1 != BasicOption.Ok))
            {
                manualInputCancellationTokenSource.Cancel();

                return;
            }

            // An Ok result sends the typed number to the requester, puts back the status text from
            // before the prompt and ends input handling.
            enterBarcodeAwaiter.TrySetResult(new Tuple<BasicOption?, string>(BasicOption.Ok, manualInputTask.Result.Item2));

            Execute.BeginOnUIThread(() => { Message = previousMessage; });
            HandlingInput = false;
        }

        private void PlayAuditoryInformation(ICustomerAuditoryInformation auditoryInfo)
        {
            VoiceMessageHelper.PlayAndStopOnDeactivate(auditoryInfo, this, AuditoryInformationType.PaymentStatusMessage);
        }

        /// <summary>
        /// While input is being handled, an incoming status is stored as previousMessage instead of
        /// shown. That keeps the prompt on screen, and the stored status appears when input ends.
        /// </summary>
        public void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            if (HandlingInput)
            {
                previousMessage = ((ShowPaymentStatusEvent)eventToHandle).PaymentStatus;
            }
            else
            {
                Message = ((ShowPaymentStatusEvent)eventToHandle).PaymentStatus;
            }
        }

        public void HandleBarcodeEnteredEvent(IEvent barcode)
        {
            if (!HandlingInput)
            {
                return;
            }

            // A scan that arrives while the manual dialog is still open closes that dialog. The
            // scanned code then answers the request, and a later manual result is ignored by
            // TrySetResult.
            if (manualInputTask != null && manualInputTask.Status != TaskStatus.RanToCompletion)
            {
                manualInputCancellationTokenSource.Cancel();
            }

            enterBarcodeAwaiter.TrySetResult(new Tuple<BasicOption?, string>(BasicOption.Ok, ((BarcodeEnteredEvent)barcode).Barcode.Code));
            Execute.BeginOnUIThread(() => { Message = previousMessage; });
            HandlingInput = false;
        }

        /// <summary>
        /// Saves the current text, shows the prompt the requester asked for, and creates a fresh
        /// awaiter. The awaiter is handed back through the event, so the requester awaits whichever
        /// of scan, manual entry, cancel or close comes first.
        /// </summary>
        public void HandleBeforeShowInputEvent(IEvent eventToHandle)
        {
            if (eventToHandle is BeforeShowInputEvent beforeShowInputEvent)
            {
                if (beforeShowInputEvent.DataNeeded.NeededType == DataNeededType.Barcode)
                {
                    Singleton<BarcodeScannerManager>.Instance.EnableScanners();
                }

                HandlingInput = true;
                previousMessage = Message;
                Execute.BeginOnUIThread(() => { Message = beforeShowInputEvent.DataNeeded.Message; });

                enterBarcodeAwaiter = new TaskCompletionSource<Tuple<BasicOption?, string>>();
                // Runs on the UI thread after the awaiter completes. It turns the scanners off
                // again when this request enabled them for a barcode.
                Execute.BeginOnUIThread(async () =>
                {
                    await enterBarcodeAwaiter.Task;

                    if (beforeShowInputEvent.DataNeeded.NeededType == DataNeededType.Barcode)
                    {
                        Singleton<BarcodeScannerManager>.Instance.DisableScanners();
                    }
                });

                beforeShowInputEvent.Handle(enterBarcodeAwaiter);
            }
        }

        /// <summary>
        /// Restores the earlier status and ends input. It closes any open manual dialog and answers
        /// the requester with No and an empty string before acknowledging the event.
        /// </summary>
        public void HandleCloseInputEvent(IEvent closeInputEvent)
        {
            if (!HandlingInput)
            {
                return;
            }

            Execute.BeginOnUIThread(() => { Message = previousMessage; });

            HandlingInput = false;
            if (manualInputTask != null && manualInputTask.Status != TaskStatus.RanToCompletion)
            {
                manualInputCancellationTokenSource.Cancel();
            }

            enterBarcodeAwaiter.TrySetResult(new Tuple<BasicOption?, string>(BasicOption.No, string.Empty));
            ((CloseInputEvent)closeInputEvent).Handle();
        }

        /// <summary>
        /// Checks every 500 ms. Take IdleTimeInSeconds as 30 and a last change at t=0: the tick at
        /// about 30.5 s sees more than 30 seconds, plays the calling sound once and sets
        /// IdlenessDetected. The sound repeats only after a message change clears that flag.
        /// </summary>
        private void PaymentIdlenessThread()
        {
            while (ThreadManager.Instance.IsRunning)
            {
                Thread.Sleep(500);

                DateTime? lastModTime;
                lock (syncRoot)
                {
                    if (stopIdlenessDetectionThread)
                    {
                        break;
                    }

                    if (pauseIdlenessDetectionThread)
                    {
                        continue;
                    }

                    lastModTime = lastMessageModificationTime;
                }

                // A null timestamp means no message change or activation has been recorded yet, so
                // there is nothing to measure.
                if (!lastModTime.HasValue)
                {
                    continue;
                }

                if ((DateTime.Now - lastModTime.Value).TotalSeconds > maxPaymentIdlenessTime && !IdlenessDetected)
                {
                    Singleton<SoundDeviceManager>.Instance.PlayCalling();
                    IdlenessDetected = true;
                }
            }
        }

        /// <summary>
        /// Each cycle shows the text for 700 ms and hides it for 300 ms. Because of
        /// MessageVisible's getter, this only has a visible effect while idleness is detected.
        /// </summary>
        private void BlinkingThread()
        {
            while (ThreadManager.Instance.IsRunning)
            {
                lock (syncRoot)
                {
                    if (stopIdlenessDetectionThread)
                    {
                        break;
                    }
                }

                MessageVisible = true;
                Thread.Sleep(700);
                MessageVisible = false;
                Thread.Sleep(300);
            }
        }

        /// <summary>
        /// The first change to the navigation stack stops playback and removes this handler, so
        /// later stack changes do nothing here.
        /// </summary>
        private void NavigationServiceOnStackChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ClosePlayer();
            navigationService.StackChanged -= NavigationServiceOnStackChanged;
        }

        private void OnMessageChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Message")
            {
                return;
            }

            // Starts at most one playback at a time. Deactivating the screen stops it through the
            // added Deactivated hook, and a message that may not play stops it.
            if (CanPlayMessage && playerHandle == null)
            {
                logger.Info("Started playing auditory information");
                playerHandle = VoiceMessageHelper.PlayAndReturnHandle(auditoryInformation, AuditoryInformationType.PaymentStatusMessage);
                Deactivated += (object s, DeactivationEventArgs args) => playerHandle?.Stop();
            }
            else if (!CanPlayMessage)
            {
                ClosePlayer();
                logger.Info("Stopped playing auditory information");
            }
        }

        /// <summary>
        /// Clearing the handle after stopping lets the next qualifying message start a new
        /// playback.
        /// </summary>
        private void ClosePlayer()
        {
            logger.Debug($"Closing player [{playerHandle != null}]");
            playerHandle?.Stop();
            playerHandle = null;
        }
    }
}
