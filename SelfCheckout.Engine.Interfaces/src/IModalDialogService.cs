/*
 * Contract for modal UI. It covers screens held open through a returned IDisposable, information
 * and confirmation messages, yes/no and typed input dialogs, and the attendant panel. It also
 * switches directly between the idle, awaiting-customer and receipt screens.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Types;

using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Interfaces.AttendantServices;

namespace SelfCheckout.Engine.Interfaces
{
   public interface IModalDialogService
   {
      [NotNull]
      IDisposable OpenBlankScreen();

      /// <summary>
      /// By default, the call-attendant button shows and the shell menu stays visible.
      /// </summary>
      [NotNull]
      IDisposable OpenStatusScreen([NotNull] MessageText statusMessage, CallAttendantButtonVisibility callAttendantButtonVisibility = CallAttendantButtonVisibility.CallAttendantButtonVisible, bool hideShellMenu = false);

      [NotNull]
      Task ShowInformation([NotNull] MessageText message, Recipient recipient);

      [NotNull]
      Task ShowInformation([NotNull] MessageText message, Recipient recipient, [CanBeNull] ShowMessageOptions options);

      [NotNull]
      Task ShowFarewellDialog(CancellationToken cancellationToken = default);

      /// <summary>
      /// The result is nullable, so callers must handle an outcome that is neither Confirmed nor
      /// Rejected.
      /// </summary>
      [NotNull]
      Task<ConfirmResult?> ConfirmMessage([NotNull] MessageText message, Recipient recipient, ConfirmType messageType);

      [NotNull]
      Task<ConfirmResult?> ConfirmMessage([NotNull] MessageText message, Recipient recipient, ConfirmType messageType, [CanBeNull] ShowMessageOptions options);

      Task ShowAttendantPanel(IAttendantCredentialsProviderFactory credentialsProviderFactory = null);

      [NotNull]
      Task<ConfirmResult?> ShowYesNoDialog([NotNull] MessageText message, Recipient recipient, [CanBeNull] ShowMessageOptions options = null, CancellationToken cancellationToken = default);
      /// <summary>
      /// dialogTypeId is a string like IInputScreenFactory.ScreenId, and the configuration is the
      /// type that factory's Create takes.
      /// </summary>
      Task<T> ShowInputDialog<T>([NotNull] string dialogTypeId, [NotNull] DialogConfiguration configuration);
      void CloseAll();
      void OpenAwaitingCustomerScreen();
      void OpenIdleScreen();
      void OpenReceiptScreen();
   }
}
