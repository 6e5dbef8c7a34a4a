/*
 * Callback that receives an int and the ChannelException.Error when a channel goes down.
 */
using IKVM.Attributes;

#pragma warning disable 1591

namespace com.wn.retail.cm.posif
{
	public interface IChannelMonitor
	{
		void channelDown(int i, ChannelException.Error cee);
	}
}
