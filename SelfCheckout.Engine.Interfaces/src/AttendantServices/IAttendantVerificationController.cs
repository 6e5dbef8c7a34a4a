/*
 * Receives three notifications: a credentials provider selected for given details, a cancel and a
 * forced cancel.
 */
using SelfCheckout.Tools.Wpf;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
	public interface IAttendantVerificationController
	{
		void OnSelect(IAttendantCredentialsProvider credentialsProvider, VerificationDetails verificationDetails);

		void OnCancel();

		void OnForceCancel();
	}
}
