using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Castle.DynamicProxy;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Bootstrapper.Tests
{
    /// <summary>
    /// The kiosk's dialogs for tests (WPF does not run here): records what is shown; an input or
    /// message dialog stays open until Answer is called or its cancellation token is cancelled.
    /// Navigation (made at run time: a type of this assembly naming an engine type would load the
    /// engine before Startup) keeps the screen navigated to.
    /// </summary>
    public class Screens : IModalDialogService, IInterceptor
    {
        private TaskCompletionSource<object> open;

        public object Navigation(Type navigationService) => new ProxyGenerator().CreateInterfaceProxyWithoutTarget(navigationService, this);

        public object Current { get; private set; }

        public void Intercept(IInvocation invocation)
        {
            if (invocation.Method.Name == "NavigateTo")
            {
                Current = invocation.Arguments[0];
            }
        }

        public BlockingCollection<string> Shown { get; } = new BlockingCollection<string>();

        public void Answer(object answer) => open.TrySetResult(answer);

        public async Task<T> ShowInputDialog<T>(string dialogTypeId, DialogConfiguration configuration)
        {
            var answer = new TaskCompletionSource<object>();
            using (configuration.CancellationToken.Register(() => answer.TrySetCanceled()))
            {
                open = answer;
                Shown.Add(dialogTypeId);
                return (T)await answer.Task;
            }
        }

        private Task Show(MessageText m)
        {
            Shown.Add(m.TextResourceKey ?? m.LiteralText ?? m.GeneratedText?.Text);
            return Task.FromResult(0);
        }

        public IDisposable OpenStatusScreen(MessageText statusMessage, CallAttendantButtonVisibility callAttendantButtonVisibility, bool hideShellMenu) { Show(statusMessage); return new CancellationTokenSource(); }
        public IDisposable OpenBlankScreen() => new CancellationTokenSource();
        public Task ShowInformation(MessageText message, Recipient recipient) => Show(message);
        public Task ShowInformation(MessageText message, Recipient recipient, ShowMessageOptions options) => Show(message);
        public Task ShowFarewellDialog(CancellationToken cancellationToken) => Task.FromResult(0);
        public Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType) => ConfirmMessage(message, recipient, messageType, null);
        public async Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType, ShowMessageOptions options) { await Show(message); return ConfirmResult.Confirmed; }
        public Task ShowAttendantPanel(IAttendantCredentialsProviderFactory credentialsProviderFactory) => Task.FromResult(0);
        public Task<ConfirmResult?> ShowYesNoDialog(MessageText message, Recipient recipient, ShowMessageOptions options, CancellationToken cancellationToken) => ConfirmMessage(message, recipient, ConfirmType.YesNo);
        public void CloseAll() { }
        public void OpenAwaitingCustomerScreen() { }
        public void OpenIdleScreen() { }
        public void OpenReceiptScreen() { }
    }
}
