/*
 * Helpers for playing a customer voice message. One ties playback to a screen so that deactivating
 * the screen stops it; the other hands the handle back for the caller to stop.
 */
using Caliburn.Micro;
using log4net;
using Core.Multithreading;
using Core.Tools;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Utils
{
	public static class VoiceMessageHelper
	{
		public static void PlayAndStopOnDeactivate(
			ICustomerAuditoryInformation source,
			IDeactivate screen,
			AuditoryInformationType informationType)
		{
			var handle = source.PlayInformation(informationType);

			// A null handle means nothing is playing, so no handler is attached.
			if (handle != null)
			{
				screen.Deactivated += (sender, args) => { handle.Stop(); };
			}
		}

		public static ICustomerAuditoryInformationPlaybackHandle PlayAndReturnHandle(
			ICustomerAuditoryInformation source,
			AuditoryInformationType informationType)
		{
			return source.PlayInformation(informationType);
		}
	}
}
