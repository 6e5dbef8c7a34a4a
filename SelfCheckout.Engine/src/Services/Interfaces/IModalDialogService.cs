/*
 * Modal dialog calls: status screens come back as IDisposable handles, while information and
 * confirmation messages are awaited, and a confirmation yields a nullable ConfirmResult whose null
 * means neither Confirmed nor Rejected. Each method has overloads that add optional settings one
 * at a time.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Messages;

namespace SelfCheckout.Engine.Services.Interfaces
{
	public interface IModalDialogService
	{
		IDisposable OpenStatusScreen(MessageText statusMessage);
		IDisposable OpenStatusScreen(MessageText statusMessage, CallAttendantButtonVisibility callAttendantButtonVisibility);
		IDisposable OpenStatusScreen(MessageText statusMessage, CallAttendantButtonVisibility callAttendantButtonVisibility, bool hideShellMenu);

		Task ShowInformation(MessageText message, Recipient recipient);
		Task ShowInformation(MessageText message, Recipient recipient, ShowMessageOptions options);
		Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType);
		Task<ConfirmResult?> ConfirmMessage(MessageText message, Recipient recipient, ConfirmType messageType, ShowMessageOptions options);
	}
}
