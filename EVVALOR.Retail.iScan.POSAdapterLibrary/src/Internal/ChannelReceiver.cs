using System;
using EVVALOR.Retail.iScan.POSAdapterLibrary.Abstracts;
using EVVALOR.Retail.iScan.POSAdapterLibrary.StreamIO;

namespace EVVALOR.Retail.iScan.POSAdapterLibrary.Internal {

	/// <summary>
	/// Superclass of both, server-side and client-side specific receivers,
	/// who must provide a way to invoke the receiving processes in all their
	/// threads.
	/// </summary>

	public abstract class ChannelReceiver : SocketCommunicatingObject {
		private ChannelManager channelManager;
		
		public ChannelReceiver(ChannelManager channelManager, string hostName, int portNr) : base(hostName, portNr) {
			this.channelManager = channelManager;
		}
		
    public void Run() {
      try {
        while(true) {
          string aMethodName = IfcAbstractObject.ReadStringFrom(DataIn);
          PerformMethodNamed(aMethodName);
          DataOut.Flush();
        }
      } catch(Exception ex) { // stream read error indicates connection has stopped
        channelManager.ReceiverException = ex;
      }
    }
    
		protected abstract void PerformMethodNamed(string aMethodName);
	}
}
