/*
 * Implements the modal dialog service for tests without showing anything. Most calls that would
 * display something enqueue a string into Shown, and confirmations and input dialogs are answered
 * from Answers, keyed by that same string. A confirmation with no entry in Answers returns
 * Confirmed. Input dialogs defer to Screens when it is set, and otherwise use Answers or
 * default(T). Shown and Answers are concurrent collections, so tests can read them while engine
 * code calls in from other threads.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.Tests
{
    // The kiosk's screens for tests: records what would be shown and answers yes (or what Answers holds for it).
    public class RecordingDialogs : IModalDialogService
    {
        public ConcurrentQueue<string> Shown { get; } = new ConcurrentQueue<string>();

        public ConcurrentDictionary<string, object> Answers { get; } = new ConcurrentDictionary<string, object>();

        private Task Show(string text) { Shown.Enqueue(text); return Task.FromResult(0); }
        /// <summary>
        /// The string recorded and looked up is the first non-null of resource key, literal text
        /// and generated text, so an Answers entry must use the resource key when the message has
        /// one.
        /// </summary>
        private static string Text(MessageText m) => m.TextResourceKey ?? m.LiteralText ?? m.GeneratedText?.Text;

        /// <summary>
        /// The CancellationTokenSource only serves as the disposable handle; disposing it records
        /// nothing.
        /// </summary>
        public IDisposable OpenBlankScreen() => new CancellationTokenSource();
        public IDisposable OpenStatusScreen(MessageText statusMessage, CallAttendantButtonVisibility callAttendantButtonVisibility, bool hideShellMenu) { Show(Text(statusMessage)); return new CancellationTokenSource(); }
        public Task ShowInformation(MessageText message, Recipient recipient) => Show(Text(message));
        public Task ShowInformation(MessageText message, Recipient recipient, ShowMessageOptions options) => Show(Text(message));
        public Task ShowFarewellDialog(CancellationToken cancellationToken) => Show("farewell");
        public Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType) => ConfirmMessage(message, recipient, messageType, null);
        /// <summary>
        /// The message is recorded before it is answered, and the stored answer is unboxed to
        /// ConfirmResult?, so it must be a ConfirmResult or null or the cast throws.
        /// </summary>
        public async Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType, ShowMessageOptions options) { await Show(Text(message)); return Answers.TryGetValue(Text(message), out object answer) ? (ConfirmResult?)answer : ConfirmResult.Confirmed; }
        public Task ShowAttendantPanel(IAttendantCredentialsProviderFactory credentialsProviderFactory) => Show("attendant panel");
        /// <summary>
        /// Yes/no dialogs go through ConfirmMessage, so they are recorded and answered the same
        /// way; the options and the cancellation token are ignored.
        /// </summary>
        public Task<ConfirmResult?> ShowYesNoDialog(MessageText message, Recipient recipient, ShowMessageOptions options, CancellationToken cancellationToken) => ConfirmMessage(message, recipient, ConfirmType.YesNo);
        public Func<string, DialogConfiguration, Task<object>> Screens { get; set; }
        /// <summary>
        /// When Screens is set, it answers every input dialog and Answers is not consulted; the
        /// dialog type id is what gets recorded and used as the key.
        /// </summary>
        public async Task<T> ShowInputDialog<T>(string dialogTypeId, DialogConfiguration configuration) { await Show(dialogTypeId); if (Screens != null) return (T)await Screens(dialogTypeId, configuration); return Answers.TryGetValue(dialogTypeId, out object answer) ? (T)answer : default(T); }
        public void CloseAll() { }
        /// <summary>
        /// The task from Show is dropped, which loses nothing because Show has already enqueued the
        /// text and returns a completed task.
        /// </summary>
        public void OpenAwaitingCustomerScreen() => Show("awaiting customer");
        public void OpenIdleScreen() => Show("idle");
        public void OpenReceiptScreen() => Show("receipt");
    }
}
