/*
 * Plays at most one voice message at a time: Play stops the current message before starting the
 * next, and a null message only stops playback.
 */
using Core.Tools;
using SelfCheckout.Engine.Interfaces;

namespace SelfCheckout.Engine.Utils
{
	public class VoiceMessagePlayer
	{
		public VoiceMessagePlayer(ICustomerAuditoryInformation source)
		{
			_source = source;
		}

		public void Play(AuditoryInformationType? message)
		{
			Stop();

			if (message != null)
				_handle = _source.PlayInformation(message.Value);
		}

		public void Stop()
		{
			if (_handle == null)
				return;

			_handle.Stop();
			_handle = null;
		}

		private readonly ICustomerAuditoryInformation _source;
		private ICustomerAuditoryInformationPlaybackHandle _handle;
	}
}
